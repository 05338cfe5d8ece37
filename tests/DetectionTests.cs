using System;
using System.Collections.Generic;
using System.IO;
using Garlevik;
using Xunit;

namespace ConfigAdvisorWinForms.Tests
{
    /// <summary>
    /// Finding the radios plugged into this PC, in the lab: the device file (PNP_DEVICES) names the
    /// USB radios radio0, whose stand-in answers XNL/XCMP on 192.168.10.1, and radio1, whose radio
    /// does not answer.
    /// </summary>
    [Collection("lab")]
    public class DetectionTests
    {
        /// <summary>Lists the radios with these device-file lines; null: no device file.</summary>
        private static ICollection<RadioInfo> ListAllRadiosWith(string devices)
        {
            // PNP_DEVICES is process-wide, so the lab value is saved and restored in finally; the
            // shared "lab" collection keeps xUnit from running this alongside the other classes
            // that change or read it.
            string saved = Environment.GetEnvironmentVariable("PNP_DEVICES");
            string file = Path.Combine(Path.GetTempPath(), "detection-tests-pnp.tsv");
            if (devices != null)
            {
                File.WriteAllText(file, devices);
            }
            Environment.SetEnvironmentVariable("PNP_DEVICES", file);
            try
            {
                return RadioController.Instance.ListAllRadios();
            }
            finally
            {
                Environment.SetEnvironmentVariable("PNP_DEVICES", saved);
                // File.Delete does not throw for a missing file, so the null case also passes
                // through here.
                File.Delete(file);
            }
        }

        [Fact]
        public void TheUsbRadioIsReadOverXcmp()
        {
            SettingsObj settings = SettingsController.Instance.Settings;
            var radio = new RadioStandIn.XnlRadio(new RadioStandIn.Options
            {
                XnlPort = settings.XnlPort, AuthKey = "152C7E9D 38BE41C7 71E96CA4 6CAC1AFC", Delta = "9E3779B9",
                RadioId = 7, Serial = "451TST0007", Firmware = "R02.10.00", OptionBoard = true, GobHardware = "HW01", GobFirmware = "FW02"
            });
            radio.Start();
            try
            {
                ICollection<RadioInfo> radios = RadioController.Instance.ListAllRadios();
                Assert.Equal("Unknown", Assert.Single(radios, r => r.ID == 0).DeviceName);
                RadioInfo ri = Assert.Single(radios, r => r.ID != 0);
                Assert.Equal("192.168.10.2", ri.PeripheralIPAddress.ToString());
                Assert.Equal("192.168.10.1", ri.LocalIPAddress.ToString());
                Assert.Equal(7, ri.ID);
                Assert.Equal("451TST0007", ri.SerialNumber);
                Assert.Equal("R02.10.00", ri.RadioFwVer);
                Assert.Equal("HW01", ri.GobHWVer);
                Assert.Equal("FW02", ri.GobFWVer);
                // DeviceName is expected to join the local address and the radio ID read over
                // XCMP.
                Assert.Equal("192.168.10.1 / 7", ri.DeviceName);
                Assert.Equal(settings.CaiNetworkID, ri.CaiNetworkID);
                Assert.Equal(settings.CaiGroupNetworkID, ri.CaiGroupNetworkID);
            }
            finally
            {
                radio.Stop();
            }
        }

        [Fact]
        public void ABluetoothPanDeviceWhoseRadioDoesNotAnswerIsLeftOut()
        {
            // No radio answers here: the USB radio stays listed (as Unknown), the Bluetooth one not.
            ICollection<RadioInfo> radios = ListAllRadiosWith(
                "USB\\VID_0CAD&PID_1022\\1\tradio0\tUSB\n" +
                "BTH\\MS_BTHPAN\\7&1\tBluetooth Device (Personal Area Network)\tBthPan\n");

            // The USB radio stays listed even without an answer, while the Bluetooth PAN entry is
            // dropped.
            Assert.Equal("USB", Assert.Single(radios).Service);
        }

        [Fact]
        public void TwoDevicesOfOneNameDoNotStopTheDetection()
        {
            ICollection<RadioInfo> radios = ListAllRadiosWith(
                "USB\\VID_0CAD&PID_1022\\1\tradio0\tUSB\n" +
                "USB\\VID_0CAD&PID_1022\\3\tradio0\tUSB\n");

            // Both lines share the name radio0, and exactly one radio is expected back, with
            // radio0's peripheral address.
            Assert.Equal("192.168.10.2", Assert.Single(radios).PeripheralIPAddress.ToString());
        }

        [Fact]
        public void WithNoDevicesTheListIsEmpty()
        {
            Assert.Empty(ListAllRadiosWith(null));
        }
    }
}
