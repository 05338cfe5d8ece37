/*
 * Drives SettingsScreen, SettingsController and ErrorPanel and checks what lands in the settings
 * file, in the cached settings and in the advice text. Private members are reached by reflection:
 * field initializers capture the controller's PATH and its cached _settings, the constructor
 * records the file's text or null when it is missing, and Dispose writes the text back or deletes
 * the file and restores the cache. Setting _settings to null makes the next Settings read load
 * from the file, which the save and malformed-file tests use.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using ConfigAdvisorWinForms.View;
using ConfigAdvisorWinForms.View.Controls;
using Xunit;

namespace ConfigAdvisorWinForms.Tests
{
    /// <summary>
    /// The settings dialog, the settings file, and the ping advice of the error panel. The settings
    /// file and the cached settings are put back after each test; the class shares the "lab"
    /// collection with the other readers of the settings so that none of them sees the changes.
    /// </summary>
    [Collection("lab")]
    public class SettingsTests : IDisposable
    {
        private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;
        /// <summary>
        /// Both values are read when xUnit builds the instance, before the test changes anything.
        /// </summary>
        private readonly string _path = (string)Field(SettingsController.Instance, "PATH");
        private readonly object _cached = Field(SettingsController.Instance, "_settings");
        private readonly string _file;

        public SettingsTests()
        {
            // Null stands for no file, so Dispose deletes the file rather than writing an empty
            // one.
            _file = File.Exists(_path) ? File.ReadAllText(_path) : null;
        }

        public void Dispose()
        {
            if (_file == null)
            {
                File.Delete(_path);
            }
            else
            {
                File.WriteAllText(_path, _file);
            }
            // The cache gets back the very object it held, not a reload, so later tests see
            // exactly the earlier settings.
            typeof(SettingsController).GetField("_settings", Private).SetValue(SettingsController.Instance, _cached);
        }

        private static object Field(object obj, string name)
        {
            // Only instance non-public fields of the runtime type are found; a wrong name makes
            // GetField return null and GetValue throw.
            return obj.GetType().GetField(name, Private).GetValue(obj);
        }

        [Fact]
        public void SettingsSavedOnTheScreenAreReadBackFromTheFile()
        {
            using (var screen = new SettingsScreen())
            {
                // PerformClick only clicks a button that can be selected, which needs the form
                // shown.
                screen.Show();
                // Each box pairs with the value at the same index, in the order of the properties
                // checked at the end.
                string[] boxes = { "tbTxtMsgAckTimeout", "tbPingTimeout", "tbLRRPTimeout", "tbXnlPort", "tbArsPort", "tbTmsPort", "tbLrrpPort", "tbDdmsPort", "tbCAINetID", "tbCAIGroupNetID" };
                string[] values = { "11", "6", "31", "8012", "4015", "4017", "4011", "3012", "13", "230" };
                for (int i = 0; i < boxes.Length; i++)
                {
                    ((TextBox)Field(screen, boxes[i])).Text = values[i];
                }
                // Save confirms with a modal message box; a timer ticking in its loop closes it.
                var closer = new Timer { Interval = 50 };
                // The tick runs on this thread inside the message box's modal loop and closes
                // every modal form open at that moment.
                closer.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList().ForEach(f => f.Close());
                closer.Start();
                ((Button)Field(screen, "btnSave")).PerformClick();
                // PerformClick returns only once the message box has closed, so the timer can go.
                closer.Dispose();
            }

            // Dropping the cache forces Settings to parse the file the screen wrote.
            typeof(SettingsController).GetField("_settings", Private).SetValue(SettingsController.Instance, null);
            SettingsObj read = SettingsController.Instance.Settings;
            // The two CAI IDs are bytes, so their expected values are cast for Equal to match.
            Assert.Equal(new object[] { 11, 6, 31, 8012, 4015, 4017, 4011, 3012, (byte)13, (byte)230 },
                new object[] { read.MsgTimeout, read.PingTimeout, read.LRRPTimeout, read.XnlPort, read.ArsPort, read.TmsPort, read.LrrpPort, read.DdmsPort, read.CaiNetworkID, read.CaiGroupNetworkID });
        }

        [Fact]
        public void AMalformedSettingsFileIsClosedAfterEachTry()
        {
            // Cut-off XML that cannot be parsed.
            File.WriteAllText(_path, "<SettingsObj><Xnl");
            typeof(SettingsController).GetField("_settings", Private).SetValue(SettingsController.Instance, null);

            for (int i = 0; i < 3; i++)
            {
                // With the cache cleared, each access yields null for the broken file.
                Assert.Null(SettingsController.Instance.Settings);
            }

            // The files this process holds open.
            var ls = Process.Start(new ProcessStartInfo("ls", "-l /proc/" + Process.GetCurrentProcess().Id + "/fd") { UseShellExecute = false, RedirectStandardOutput = true });
            // /proc/<pid>/fd lists the targets of this process's open descriptors, so the settings
            // path must not appear there after the failed reads.
            Assert.DoesNotContain(_path, ls.StandardOutput.ReadToEnd());
        }

        [Fact]
        public void AGroupNetworkIdOutsideTheMulticastRangeIsNotSaved()
        {
            SettingsObj before = SettingsController.Instance.Settings;

            // 240 lies just past 224 to 239, the first octets of IPv4 multicast, so Save throws
            // before writing.
            Assert.Throws<ArgumentOutOfRangeException>(() => SettingsController.Instance.Save(new SettingsObj { CaiGroupNetworkID = 240 }));
            // The file text and the cached object are both as they were before the call.
            Assert.Equal(_file, File.Exists(_path) ? File.ReadAllText(_path) : null);
            Assert.Same(before, SettingsController.Instance.Settings);
        }

        [Fact]
        public void PingAdviceListsRemoteCausesOnlyForARemoteRadio()
        {
            var texts = new ResourceManager("ConfigAdvisorWinForms.Properties.Resources", typeof(SettingsObj).Assembly);
            string repeater = texts.GetString("MSG_REASON_RADIO_NOT_SAME_REPEATER");
            string remoteAnswer = texts.GetString("MSG_MNIS_REMOTE_RESPONSE_FAIL");
            using (var panel = new ErrorPanel())
            {
                // ShowPingPanel leaves its text in the private field res; true asks for the
                // remote-radio advice, false for the local one.
                panel.ShowPingPanel("Timeout", true);
                string remote = (string)Field(panel, "res");
                panel.ShowPingPanel("Timeout", false);
                string local = (string)Field(panel, "res");

                // Lines are joined with "\n" and causes start with "- ", so headings and causes
                // are matched with those exact separators.
                Assert.Contains("Remote Radio \n- " + repeater + "\n", remote);
                Assert.Contains("MNIS \n- " + remoteAnswer + "\n- ", remote);
                Assert.DoesNotContain("Remote Radio", local);
                Assert.DoesNotContain(remoteAnswer, local);
                // The local advice lists the network failure under MNIS instead.
                Assert.Contains("MNIS \n- " + texts.GetString("MSG_MNIS_NETWORK_FAIL"), local);
            }

            string nl = Environment.NewLine;
            // FormatWhatIsWrong numbers "a" as "1. ", puts "b" on its own line and ends with a
            // blank line and MSG_LAST_ADVICE, using Environment.NewLine where the panel uses "\n".
            Assert.Equal("1. a" + nl + "b" + nl + nl + texts.GetString("MSG_LAST_ADVICE"), ConfigAdvisorUtil.FormatWhatIsWrong(true, "a", "b"));
        }
    }
}
