/*
 * Shows a one-line red error message with a "What's wrong?" link, and opens a dialog with a longer
 * list of possible causes when the link is clicked. Each show method formats the short message
 * into lblMsg through the "[{0}]" pattern kept in its Tag, builds the detailed text into the res
 * field and makes the control visible. Clicking the link hides the panel and passes that stored
 * text to an ErrorMessageBox. A show method must run before the link is clicked, or the dialog
 * gets a null text. Each show method called from a worker thread re-posts itself to the UI thread.
 */
using System;
using System.Text;
using System.Windows.Forms;
using ConfigAdvisorWinForms.Properties;

namespace ConfigAdvisorWinForms.View.Controls
{
    public partial class ErrorPanel : UserControl
    {
        /// <summary>
        /// Detailed explanation built by the latest show call and read by createMessageBox; each
        /// show call replaces it.
        /// </summary>
        private string res;

        public ErrorPanel()
        {
            InitializeComponent();
        }

        private void llWhatsWrong_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // The panel is hidden before the modal dialog opens and stays hidden after the dialog
            // closes, until a show method runs again.
            Visible = false;
            createMessageBox();
        }

        public void createMessageBox()
        {
            // The dialog is modal and owned by the containing control; the using block disposes it
            // once ShowDialog returns.
            using (ErrorMessageBox errorMBox = new ErrorMessageBox(res))
            {
                errorMBox.ShowDialog(Parent);
            }
        }

        /// <summary>
        /// Shows ErrorPanel with the error message.
        /// </summary>
        /// <param name="errorMsg">The error msg.</param>
        /// <param name="errorType">Type of the error.</param>
        /// <param name="res">The res.</param>
        public void ShowPanel(string errorMsg, ErrorPanelTypeEnum errorType, params bool[] res)
        {
            // PingType reads res[0], so callers must pass at least one bool or an
            // IndexOutOfRangeException is thrown; the other types ignore the bools. For example,
            // ShowPanel("x", PingType, true) calls ShowPingPanel("x", true).
            switch (errorType)
            {
                case ErrorPanelTypeEnum.PingType:
                    {
                        ShowPingPanel(errorMsg, res[0]);
                        break;
                    }
                case ErrorPanelTypeEnum.GPSNOSIGNAL:
                    {
                        ShowGPSPanel(errorMsg);
                        break;
                    }
                default:
                    // A single string argument binds to the ShowPanel(string) overload rather than
                    // the params string[] one, so this shows the general list of causes.
                    ShowPanel(errorMsg);
                    break;
            }
        }

        public void ShowGPSPanel(string errorMsg)
        {
            if (this.InvokeRequired)
            {
                // BeginInvoke queues the same call on the UI thread and returns at once, so the
                // panel updates after this method has returned.
                this.BeginInvoke((Action)(() => ShowGPSPanel(errorMsg)));//necessary to work with the main thread GUI
            }
            else
            {
                // With the designer Tag "[{0}]", an errorMsg of "No GPS" gives "[No GPS]".
                lblMsg.Text = String.Format(lblMsg.Tag.ToString(), errorMsg);
                StringBuilder sb = new StringBuilder();

                sb.Append(Resources.MSG_REASONS_PING_FAIL + "\n\n");

                sb.Append("- " + Resources.MSG_REASON_RADIO_OFF_UNCHARGED_UNPLUGGED + "\n");
                sb.Append("- " + Resources.MSG_LRRP_PORT + "\n\n");

                sb.Append(Resources.MSG_NOTE_GPS_SCREEN + "\n");

                // No parameter is named res here, so this assigns the field.
                res = sb.ToString();

                Visible = true;
            }
        }

        /// <summary>
        /// Shows ErrorPanel with the error message and detailed infos.
        /// </summary>
        /// <param name="errorMsg">The error msg.</param>
        /// <param name="res">The res.</param>
        public void ShowPanel(string errorMsg, params string[] res)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke((Action)(() => ShowPanel(errorMsg, res)));//necessary to work with the main thread GUI
            }
            else
            {
                lblMsg.Text = String.Format(lblMsg.Tag.ToString(), errorMsg);
                // The capacity is the number of pieces rather than characters, and the builder
                // grows as needed; the pieces are joined with no separator, and an empty array
                // stores an empty string.
                StringBuilder sb = new StringBuilder(res.Length);
                for (int i = 0; i < res.Length; i++)
                {
                    sb.Append(res[i]);
                }
                // The parameter res hides the field, so "this." is required to store the text.
                this.res = sb.ToString();
                Visible = true;
            }
        }

        /// <summary>
        /// Shows ErrorPanel with the error message.
        /// </summary>
        /// <param name="errorMsg">The error msg.</param>
        public void ShowPanel(string errorMsg)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke((Action)(() => ShowPanel(errorMsg)));//necessary to work with the main thread GUI
            }
            else
            {
                lblMsg.Text = String.Format(lblMsg.Tag.ToString(), errorMsg);

                StringBuilder sb = new StringBuilder();

                sb.Append(Resources.MSG_REASONS_PING_FAIL + "\n\n");

                sb.Append("General \n");
                sb.Append("- " + Resources.MSG_REASON_RADIO_OFF_UNCHARGED_UNPLUGGED + "\n");
                sb.Append("- " + Resources.MSG_REASON_PC_FIREWALL_OFF + "\n");
                sb.Append("- " + Resources.MSG_REASON_SAME_FREQUENCY + "\n");
                sb.Append("- " + Resources.MSG_CHECK_RADIOS_TYPE_USB_BT_PAN + "\n\n");

                sb.Append("Remote Radio \n");
                sb.Append("- " + Resources.MSG_REASON_RADIO_NOT_SAME_REPEATER + "\n");
                sb.Append("- " + Resources.MSG_CPS_OPTION_FWD_PC + "\n\n");

                sb.Append("Configuration Advisor Settings \n");
                sb.Append("- " + Resources.MSG_CHECK_PORT_SETTINGS + "\n");
                sb.Append("- " + Resources.MSG_CHECK_ACK_TIMEOUT + "\n\n");

                sb.Append("MNIS \n");
                sb.Append("- " + Resources.MSG_MNIS_ADVICE + "\n\n");

                sb.Append(Resources.MSG_NOTE_ROUTE_PERSIST);

                // The sections run from general causes to remote radio, settings and MNIS, ending
                // with the route note.
                res = sb.ToString();

                Visible = true;
            }
        }

        public void ShowPingPanel(string errorMsg, bool remote)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke((Action)(() => ShowPingPanel(errorMsg, remote)));//necessary to work with the main thread GUI
            }
            else
            {

                lblMsg.Text = String.Format(lblMsg.Tag.ToString(), errorMsg);

                StringBuilder sb = new StringBuilder();

                sb.Append(Resources.MSG_REASONS_PING_FAIL + "\n\n");

                sb.Append("General \n");
                sb.Append("- " + Resources.MSG_REASON_RADIO_OFF_UNCHARGED_UNPLUGGED + "\n");
                sb.Append("- " + Resources.MSG_REASON_PC_FIREWALL_OFF + "\n");
                sb.Append("- " + Resources.MSG_CHECK_RADIOS_TYPE_USB_BT_PAN + "\n\n");

                sb.Append("Configuration Advisor Settings \n");
                sb.Append("- " + Resources.MSG_CHECK_ACK_TIMEOUT + "\n\n");

                // When remote is true, this adds a Remote Radio section and an extra MNIS line;
                // when false, only the network failure line stays under MNIS.
                if (remote)
                {
                    sb.Append("Remote Radio \n");
                    sb.Append("- " + Resources.MSG_REASON_RADIO_NOT_SAME_REPEATER + "\n");
                    sb.Append("- " + Resources.MSG_REASON_SAME_FREQUENCY + "\n\n");
                }

                sb.Append("MNIS \n");
                if (remote)
                    sb.Append("- " + Resources.MSG_MNIS_REMOTE_RESPONSE_FAIL + "\n");
                sb.Append("- " + Resources.MSG_MNIS_NETWORK_FAIL + "\n\n");

                sb.Append(Resources.MSG_NOTE_ROUTE_PERSIST);

                res = sb.ToString();

                Visible = true;
            }
        }
    }
}
