/*
 * Reads radio details through RadioInfoController.GetRadioInfo from an XnlRadio started on
 * loopback for one call, varying whether an option board is present and which key the radio holds,
 * and checks the TEA routine against a known vector. ReadRadio starts the radio, reads, and stops
 * it in a finally, so each test has its own short-lived radio. Fields that cannot be read come
 * back as the text "Can not be read", and a refused link leaves the ID at 0.
 */
using System.Net;
using Garlevik;
using Garlevik.Controller;
using Garlevik.Xnl;
using RadioStandIn;
using Xunit;

namespace ConfigAdvisorWinForms.Tests
{
    public class XcmpTests
    {
        // RadioInfoController's AUTH_KEY and DELTA.
        private const string AuthKey = "152C7E9D 38BE41C7 71E96CA4 6CAC1AFC";
        /// <summary>
        /// The radio gets this delta; the vector test passes the same value as a number literal.
        /// </summary>
        private const string Delta = "9E3779B9";
        private const string NotRead = "Can not be read";

        private static RadioInfo ReadRadio(bool optionBoard, string authKey)
        {
            // The radio listens on RadioInfoController.XnlPort, so GetRadioInfo finds it at
            // loopback with no port argument.
            XnlRadio radio = new XnlRadio(new Options
            {
                Address = "127.0.0.1", XnlPort = RadioInfoController.XnlPort, AuthKey = authKey, Delta = Delta,
                RadioId = 0x010203, Serial = "SN4711", Firmware = "R02.10.00", OptionBoard = optionBoard,
                GobHardware = "HW 3", GobFirmware = "GOB 1.7", StandbyMode = 0, BootReason = 2,
            });
            radio.Start();
            try
            {
                // Network 12 is what puts 12 in front of the derived address 12.1.2.3.
                return RadioInfoController.Instance.GetRadioInfo(IPAddress.Loopback, 12, 225);
            }
            finally
            {
                radio.Stop();
            }
        }

        [Fact]
        public void GetRadioInfoReadsRadioAndOptionBoard()
        {
            RadioInfo ri = ReadRadio(true, AuthKey);

            Assert.Equal(0x010203, ri.ID);
            // Same derivation as in RadioInfo: ID 0x010203 on network 12.
            Assert.Equal("12.1.2.3 / 66051", ri.DeviceName);
            Assert.Equal(IPAddress.Parse("12.1.2.3"), ri.CaiIPAddress);
            Assert.Equal("SN4711", ri.SerialNumber);
            Assert.Equal("R02.10.00", ri.RadioFwVer);
            Assert.Equal("HW 3", ri.GobHWVer);
            Assert.Equal("GOB 1.7", ri.GobFWVer);
            // With an option board the active app reads as ThirdParty; without one it is Unknown.
            Assert.Equal(StartVectorAddress.ThirdParty, ri.GOBActiveApp);
            Assert.Equal(RadioType.MOBILE, ri.Type);
        }

        [Fact]
        public void WithoutOptionBoardItsVersionsAreNotRead()
        {
            RadioInfo ri = ReadRadio(false, AuthKey);

            Assert.Equal("R02.10.00", ri.RadioFwVer);
            // The radio's own firmware still reads, but both option board versions fall back to
            // the not-read text.
            Assert.Equal(NotRead, ri.GobHWVer);
            Assert.Equal(NotRead, ri.GobFWVer);
            Assert.Equal(StartVectorAddress.Unknown, ri.GOBActiveApp);
        }

        [Fact]
        public void RadioWithOtherKeyRefusesTheLink()
        {
            // The radio's key differs from the controller's, so the link fails and nothing is
            // read, leaving the ID at 0.
            RadioInfo ri = ReadRadio(true, "01234567 89ABCDEF FEDCBA98 76543210");

            Assert.Equal(0, ri.ID);
            Assert.Equal(NotRead, ri.RadioFwVer);
            Assert.Equal(NotRead, ri.GobFWVer);
        }

        /// <summary>
        /// Encrypt takes the block as 8 bytes, the key as four 32-bit words and the delta, and
        /// returns the 8 encrypted bytes compared here.
        /// </summary>
        [Fact]
        public void TeaMatchesPublishedVector()
        {
            // Zero key and zero block give 41EA3A0A 94BAA940.
            Assert.Equal(new byte[] { 0x41, 0xEA, 0x3A, 0x0A, 0x94, 0xBA, 0xA9, 0x40 },
                Tea.Encrypt(new byte[8], new uint[4], 0x9E3779B9));
        }
    }
}
