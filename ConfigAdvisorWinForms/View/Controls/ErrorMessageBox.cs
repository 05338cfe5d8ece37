using System;
using System.Windows.Forms;

namespace ConfigAdvisorWinForms.View.Controls
{
    /// <summary>
    /// Modal dialog showing the advice text of an ErrorPanel.
    /// </summary>
    public partial class ErrorMessageBox : Form
    {
        public ErrorMessageBox(string text)
        {
            InitializeComponent();
            // The callers break lines with "\n"; a TextBox breaks them only at "\r\n".
            tbText.Lines = (text ?? String.Empty).Split(new string[] { "\r\n", "\n" }, StringSplitOptions.None);
        }
    }
}
