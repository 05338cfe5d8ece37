/*
 * Starts the program by setting rendering defaults, then runs the main screen until it closes.
 */
using System;
using System.Windows.Forms;
using ConfigAdvisorWinForms.View;

namespace ConfigAdvisorWinForms
{
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            // Must run before any window is created, or WinForms throws InvalidOperationException.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainScreen());
        }
    }
}
