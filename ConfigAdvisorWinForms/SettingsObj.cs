using System;

namespace ConfigAdvisorWinForms
{
    /// <summary>
    /// The user's settings, written to and read from the settings file by SettingsController.
    /// A new instance holds the defaults. Timeouts are in seconds.
    /// </summary>
    public class SettingsObj
    {
        public int MsgTimeout { get; set; } = 10;
        public int PingTimeout { get; set; } = 5;
        public int LRRPTimeout { get; set; } = 30;

        public int XnlPort { get; set; } = 8002;
        public int ArsPort { get; set; } = 4005;
        public int TmsPort { get; set; } = 4007;
        public int LrrpPort { get; set; } = 4001;
        public int DdmsPort { get; set; } = 3002;

        public byte CaiNetworkID { get; set; } = 12;
        public byte CaiGroupNetworkID { get; set; } = 225;

        public int MsgTimeoutInMiliSeconds
        {
            get { return MsgTimeout * 1000; }
        }

        public int PingTimeoutInMiliSeconds
        {
            get { return PingTimeout * 1000; }
        }

        /// <summary>
        /// Throws ArgumentOutOfRangeException for the first value outside the ranges the settings
        /// screen allows.
        /// </summary>
        public void Validate()
        {
            CheckRange("MsgTimeout", MsgTimeout, 1, 2147483);
            CheckRange("PingTimeout", PingTimeout, 1, 2147483);
            CheckRange("LRRPTimeout", LRRPTimeout, 1, 2147483);
            CheckRange("XnlPort", XnlPort, 1, 65535);
            CheckRange("ArsPort", ArsPort, 1, 65535);
            CheckRange("TmsPort", TmsPort, 1, 65535);
            CheckRange("LrrpPort", LrrpPort, 1, 65535);
            CheckRange("DdmsPort", DdmsPort, 1, 65535);
            CheckRange("CaiNetworkID", CaiNetworkID, 1, 126);
            CheckRange("CaiGroupNetworkID", CaiGroupNetworkID, 225, 239);
        }

        private static void CheckRange(string name, int value, int min, int max)
        {
            if (value < min || value > max)
            {
                throw new ArgumentOutOfRangeException(name, value, String.Format("{0} must be between {1} and {2}.", name, min, max));
            }
        }
    }
}
