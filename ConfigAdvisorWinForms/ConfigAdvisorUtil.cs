/*
 * Supplies shared helpers for the WinForms screens: copying a RadioInfo's fields into a set of
 * labels, blanking labels, building a numbered list of problem messages, and handing out status
 * images. The images come from the project resources and load lazily, each into its own static
 * field on first read, so every later read returns the same Image object. No call order is needed;
 * the only shared state is those cached images and the two service-name constants.
 */
using System;
using System.Linq;
using System.Text;

using Garlevik;
using ConfigAdvisorWinForms.View;
using System.Windows.Forms;
using ConfigAdvisorWinForms.Properties;
using ConfigAdvisorWinForms.Exceptions;
using ConfigAdvisorWinForms.Controller;
using System.Drawing;
using System.Media;

namespace ConfigAdvisorWinForms
{
    public static class ConfigAdvisorUtil
    {
        /// <summary>
        /// Service names as they appear in RadioInfo.Service; RadioController.ListAllRadios
        /// compares BLUETOOTH against it case-insensitively.
        /// </summary>
        public const string USB = "USB";
        public const string BLUETOOTH = "BTHPAN";

        /// <summary>
        /// Cache for the waiting-arrow frames; each field stays null until its property is first
        /// read, then keeps the loaded image for the rest of the process.
        /// </summary>
        private static Image _imgWaiting1;
        private static Image _imgWaiting2;
        private static Image _imgWaiting3;
        private static Image _imgWaiting4;
        private static Image _imgWaiting5;
        private static Image _imgWaiting6;

        /// <summary>
        /// Cache for the four satellite images, filled in the same lazy way.
        /// </summary>
        private static Image _imgSat0;
        private static Image _imgSat1;
        private static Image _imgSat2;
        private static Image _imgSat3;

        /// <summary>
        /// Cache for the check-passed and check-failed images.
        /// </summary>
        private static Image _chkOK;
        private static Image _chkError;

        /// <summary>
        /// Writes the radio's ID, network IDs, type, addresses and service into the given labels;
        /// when r is null nothing is written and the labels keep their previous text.
        /// </summary>
        public static void FillEntries(RadioInfo r, Label radioID, Label netID, Label grpNetID, Label caiIP, Label netIP, Label service, Label radioType)
        {
            if (r != null)
            {
                radioID.Text = r.ID.ToString();
                netID.Text = r.CaiNetworkID.ToString();
                grpNetID.Text = r.CaiGroupNetworkID.ToString();
                // Each listed type shows its enum name passed through
                // Util.FormatAllStringsUpperCase; any type not listed, including Unknown itself,
                // shows the formatted Unknown name.
                switch (r.Type)
                {
                    case RadioType.BridgeSIU:
                        radioType.Text = Util.FormatAllStringsUpperCase(RadioType.BridgeSIU.ToString());
                        break;
                    case RadioType.Repeater:
                        radioType.Text = Util.FormatAllStringsUpperCase(RadioType.Repeater.ToString());
                        break;
                    case RadioType.PortableCIB:
                        radioType.Text = Util.FormatAllStringsUpperCase(RadioType.PortableCIB.ToString());
                        break;
                    case RadioType.Pager:
                        // Pager is the one case shown as the bare enum name, without
                        // FormatAllStringsUpperCase.
                        radioType.Text = RadioType.Pager.ToString();
                        break;
                    default:
                        radioType.Text = Util.FormatAllStringsUpperCase(RadioType.Unknown.ToString());
                        break;
                }
                // A null address shows the formatted NONE resource text instead of an address.
                caiIP.Text = r.CaiIPAddress != null ? r.CaiIPAddress.ToString() : Util.FormatAllStringsUpperCase(Properties.Resources.NONE);
                netIP.Text = r.LocalIPAddress != null ? r.LocalIPAddress.ToString() : Util.FormatAllStringsUpperCase(Properties.Resources.NONE);
                // Only an empty Service string is replaced by NONE; any other value is shown as it
                // is.
                service.Text = r.Service != string.Empty ? r.Service : Util.FormatAllStringsUpperCase(Properties.Resources.NONE);
            }
        }

        /// <summary>
        /// Blanks every label passed, in order; called with no labels it does nothing.
        /// </summary>
        public static void ClearLabelFields(params Label[] lbls)
        {
            foreach (Label lbl in lbls)
            {
                lbl.Text = string.Empty;
            }
        }

        /// <summary>
        /// Same numbered format as the overload below, without the closing advice text.
        /// </summary>
        public static string FormatWhatIsWrong(params string[] msg)
        {
            return FormatWhatIsWrong(false, msg);
        }

        /// <summary>
        /// Numbers each message but the last as "1. text" on its own line, then adds the last one
        /// as it is; with three messages the result is "1. a", "2. b", then "c". With lastMsg the
        /// last advice follows after a blank line.
        /// </summary>
        public static string FormatWhatIsWrong(bool lastMsg, params string[] msg)
        {
            StringBuilder sb = new StringBuilder();
            // With an empty array the loop never runs, so the result is empty and MSG_LAST_ADVICE
            // is not added even when lastMsg is true; with one message that message is returned
            // unnumbered.
            for (int i = 0; i < msg.Length; i++)
            {
                if (i != msg.Length - 1)
                {
                    sb.Append((i + 1) + ". " + msg[i] + Environment.NewLine);
                }
                else
                {
                    sb.Append(msg[i]);
                    if (lastMsg)
                    {
                        sb.Append(Environment.NewLine);
                        sb.Append(Environment.NewLine);
                        sb.Append(Properties.Resources.MSG_LAST_ADVICE);
                    }
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Six frames of the sending-arrow animation, one property each; the first read copies the
        /// resource into the backing field and later reads return that same object instead of
        /// reading the resource again.
        /// </summary>
        public static Image IMGWaiting1
        {
            get
            {
                if (_imgWaiting1 == null)
                {
                    _imgWaiting1 = Resources.iconArrowSending1;
                }
                return ConfigAdvisorUtil._imgWaiting1;
            }
        }

        public static Image IMGWaiting2
        {
            get
            {
                if (_imgWaiting2 == null)
                {
                    _imgWaiting2 = Resources.iconArrowSending2;
                }
                return ConfigAdvisorUtil._imgWaiting2;
            }
        }

        public static Image IMGWaiting3
        {
            get
            {
                if (_imgWaiting3 == null)
                {
                    _imgWaiting3 = Resources.iconArrowSending3;
                }
                return ConfigAdvisorUtil._imgWaiting3;
            }
        }

        public static Image IMGWaiting4
        {
            get
            {
                if (_imgWaiting4 == null)
                {
                    _imgWaiting4 = Resources.iconArrowSending4;
                }
                return ConfigAdvisorUtil._imgWaiting4;
            }
        }

        public static Image IMGWaiting5
        {
            get
            {
                if (_imgWaiting5 == null)
                {
                    _imgWaiting5 = Resources.iconArrowSending5;
                }
                return ConfigAdvisorUtil._imgWaiting5;
            }
        }

        public static Image IMGWaiting6
        {
            get
            {
                if (_imgWaiting6 == null)
                {
                    _imgWaiting6 = Resources.iconArrowSending6;
                }
                return ConfigAdvisorUtil._imgWaiting6;
            }
        }

        /// <summary>
        /// Tick image for a passed check; cached the same way as the other images.
        /// </summary>
        public static Image IMG_CHECK_OK
        {
            get
            {
                if (_chkOK == null)
                {
                    _chkOK = Resources.tickgreen;
                }
                return ConfigAdvisorUtil._chkOK;
            }
        }

        public static Image IMG_CHECK_ERROR
        {
            get
            {
                if (_chkError == null)
                {
                    _chkError = Resources.checkERROR;
                }
                return ConfigAdvisorUtil._chkError;
            }
        }

        /// <summary>
        /// Satellite images 0 to 3 are cached one per property in the same way; the number in each
        /// property name matches its resource.
        /// </summary>
        public static Image IMG_GPS_Sat0
        {
            get
            {
                if (_imgSat0 == null)
                {
                    _imgSat0 = Resources.satelite0;
                }
                return ConfigAdvisorUtil._imgSat0;
            }
        }

        public static Image IMG_GPS_Sat1
        {
            get
            {
                if (_imgSat1 == null)
                {
                    _imgSat1 = Resources.satelite1;
                }
                return ConfigAdvisorUtil._imgSat1;
            }
        }

        public static Image IMG_GPS_Sat2
        {
            get
            {
                if (_imgSat2 == null)
                {
                    _imgSat2 = Resources.satelite2;
                }
                return ConfigAdvisorUtil._imgSat2;
            }
        }

        public static Image IMG_GPS_Sat3
        {
            get
            {
                if (_imgSat3 == null)
                {
                    _imgSat3 = Resources.satelite3;
                }
                return ConfigAdvisorUtil._imgSat3;
            }
        }
    }
}
