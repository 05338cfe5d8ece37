using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using ConfigAdvisorWinForms.View;
using ConfigAdvisorWinForms.View.Controls;
using Garlevik;
using Xunit;

namespace ConfigAdvisorWinForms.Tests
{
    /// <summary>
    /// The main window in the lab, where detection finds radio0 (192.168.10.1) and radio1
    /// (192.168.11.1, whose radio never answers). Each test gives the radio stores back empty.
    /// </summary>
    [Collection("lab")]
    public class MainScreenTests : IDisposable
    {
        /// <summary>
        /// Expected message texts are read from the program's resources, so they follow any change
        /// to the wording.
        /// </summary>
        private static readonly ResourceManager Texts = new ResourceManager("ConfigAdvisorWinForms.Properties.Resources", typeof(SettingsObj).Assembly);

        public void Dispose()
        {
            RadioController.Instance.StoreLocal.Clear();
            RadioController.Instance.StoreRemote.Clear();
        }

        private static T Field<T>(object o, string name)
        {
            // Only instance fields of the object's own type are found, not private fields of a
            // base class; a wrong name gives a null FieldInfo and a NullReferenceException here.
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        private static void WaitFor(Func<bool> done, int milliseconds)
        {
            Stopwatch wait = Stopwatch.StartNew();
            // Messages are pumped while waiting so the window's UI work can run; on timeout the
            // method simply returns and the caller's asserts report the failure.
            while (!done() && wait.ElapsedMilliseconds < milliseconds)
            {
                Application.DoEvents();
            }
        }

        /// <summary>The main window, shown, once the radios on this PC are detected.</summary>
        private static MainScreen OpenMainWindow()
        {
            RadioController.Instance.StoreLocal.Clear();
            MainScreen main = new MainScreen();
            main.Show();
            // If detection takes longer than 20 s, the window is returned anyway.
            WaitFor(() => Field<Button>(main, "btnRefresh").Enabled, 20000);
            return main;
        }

        /// <summary>Clicks the button and answers the message box it shows; gives that box's text, or null.</summary>
        private static string Click(MainScreen main, string button, DialogResult answer = DialogResult.OK)
        {
            string text = null;
            // This is the Windows Forms timer, whose Tick runs on this thread while the modal box
            // pumps messages, so the box can be answered from inside PerformClick.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                {
                    if (f.GetType().Name == "MessageBoxForm")
                    {
                        // The timer stops at the first box, so a second box shown by the same
                        // click is not answered.
                        timer.Stop();
                        text = Field<string>(f, "msgbox_text");
                        // Setting DialogResult closes a modal form, and the clicked code receives
                        // this answer.
                        f.DialogResult = answer;
                        break;
                    }
                }
            };
            timer.Start();
            Field<Button>(main, button).PerformClick();
            // PerformClick returns only after the handler ends; if no box appeared, text is still
            // null and the timer is stopped by disposing it.
            timer.Dispose();
            return text;
        }

        private static string AddRemote(MainScreen main, string text)
        {
            // The box takes either a radio ID or an address, as the tests below use both.
            Field<TextBox>(main, "tbRemoteRadio").Text = text;
            return Click(main, "btnAddRemote");
        }

        [Fact]
        public void MainWindowDetectsTheLabRadioAndShowsItsDetails()
        {
            var radio = new RadioStandIn.XnlRadio(new RadioStandIn.Options
            {
                XnlPort = SettingsController.Instance.Settings.XnlPort, AuthKey = "152C7E9D 38BE41C7 71E96CA4 6CAC1AFC",
                Delta = "9E3779B9", RadioId = 1001, Serial = "871TRW2214", Firmware = "R02.21", StandbyMode = 1
            });
            radio.Start();
            try
            {
                using (MainScreen main = OpenMainWindow())
                {
                    RadioInfo detected = Assert.Single(RadioController.Instance.StoreLocal, r => r.ID != 0);
                    Assert.Equal("192.168.10.1 / 1001", detected.DeviceName);

                    Field<RadioSelectionControl>(main, "rscLocal").SelectRadio(detected);
                    Application.DoEvents();
                    Assert.Equal("1001", Field<Label>(main, "lblRadioID").Text);
                    // The CAI address is expected to be 12 followed by the ID's three low bytes:
                    // 1001 = 3 × 256 + 233 gives 12.0.3.233.
                    Assert.Equal("12.0.3.233", Field<Label>(main, "lblCaiIP").Text);
                    Assert.Equal("192.168.10.1", Field<Label>(main, "lblNetIP").Text);
                    // Service is the third column of the device file.
                    Assert.Equal("USB", Field<Label>(main, "lblService").Text);
                    main.Close();
                }
            }
            finally
            {
                radio.Stop();
            }
        }
        [Fact]
        public void ARadioSelectedInOneListClearsTheOther()
        {
            using (MainScreen main = OpenMainWindow())
            {
                AddRemote(main, "101");
                RadioSelectionControl local = Field<RadioSelectionControl>(main, "rscLocal");
                RadioSelectionControl remote = Field<RadioSelectionControl>(main, "rscRemote");
                remote.SelectRadio(RadioController.Instance.StoreRemote[0]);
                // StoreLocal[0] is expected to be radio0, as the address check below shows.
                local.SelectRadio(RadioController.Instance.StoreLocal[0]);

                // Selecting in the local list is expected to clear the remote selection and show
                // the local radio's details.
                Assert.Null(remote.SelectedRadios);
                Assert.Equal("192.168.10.1", Field<Label>(main, "lblNetIP").Text);
            }
        }

        [Fact]
        public void AddRemoteRadioRefusesRadiosAlreadyListedAndIDsOutOfRange()
        {
            using (MainScreen main = OpenMainWindow())
            {
                // The first add shows no box; the same ID again, or the address of a local radio,
                // is refused with the message named.
                Assert.Null(AddRemote(main, "101"));
                Assert.Equal(Texts.GetString("MSG_SAME_RADIO"), AddRemote(main, "101"));
                Assert.Equal(Texts.GetString("LOCAL_RADIO_EXISTS"), AddRemote(main, "192.168.10.1"));
                // IDs must fit in 24 bits: 16777317 is 2^24 + 101 and is refused, while 16776415
                // is below 2^24 = 16777216 and is accepted, which gives the two radios counted
                // below.
                Assert.Equal(Texts.GetString("MSG_CAI_RADIO_ID_NOT_VALID"), AddRemote(main, "16777317"));
                Assert.Null(AddRemote(main, "16776415"));
                Assert.Equal(2, RadioController.Instance.StoreRemote.Count);
            }
        }

        [Fact]
        public void EveryFailedPingShowsTheErrorPanel()
        {
            SettingsObj settings = SettingsController.Instance.Settings;
            int timeout = settings.PingTimeout;
            // One-unit timeout so each ping fails quickly; the old value is restored in finally.
            settings.PingTimeout = 1;
            RouteController.Instance.AddRouteToSystem(new Route { destination = "12.0.0.0", mask = "255.0.0.0", gateway = "192.168.10.1" }, false);
            try
            {
                using (MainScreen main = OpenMainWindow())
                {
                    // A local radio whose ID was read, so its route can carry the ping.
                    RadioInfo local = new RadioInfo();
                    local.ID = 7;
                    local.LocalIPAddress = IPAddress.Parse("192.168.10.1");
                    // The detected list is replaced by one radio with a known ID, and Dispose
                    // clears it afterwards.
                    RadioController.Instance.StoreLocal = new List<RadioInfo> { local };
                    // Nothing answers for radio 150.
                    AddRemote(main, "150");
                    Field<RadioSelectionControl>(main, "rscRemote").SelectRadio(RadioController.Instance.StoreRemote[0]);
                    ErrorPanel panel = Field<ErrorPanel>(main, "errorPanel");
                    // The ping runs twice, so a second failure is checked as well as the first.
                    for (int i = 0; i < 2; i++)
                    {
                        Click(main, "btnPing");
                        WaitFor(() => panel.Visible, 5000);
                        Assert.True(panel.Visible);
                        Assert.Contains("TimedOut", Field<Label>(panel, "lblMsg").Text);
                    }
                }
            }
            finally
            {
                settings.PingTimeout = timeout;
                RouteController.Instance.RemoveRouteFromSystem("12.0.0.0", "255.0.0.0");
            }
        }

        [Fact]
        public void RemoveTakesTheSelectedRemoteRadioOnlyOnceAgreed()
        {
            using (MainScreen main = OpenMainWindow())
            {
                // With no remote radio selected, Remove is expected to refuse.
                Assert.Equal(Texts.GetString("MSG_CHECK_IF_AT_LEAST_ONE_RADIO"), Click(main, "btnRemove"));
                AddRemote(main, "101");
                AddRemote(main, "102");
                Field<RadioSelectionControl>(main, "rscRemote").SelectRadio(RadioController.Instance.StoreRemote[0]);

                // Answering No keeps both radios; Yes removes the selected 101 and leaves 102.
                Assert.Equal(Texts.GetString("MSG_DEL_RADIO"), Click(main, "btnRemove", DialogResult.No));
                Assert.Equal(2, RadioController.Instance.StoreRemote.Count);
                Click(main, "btnRemove", DialogResult.Yes);
                Assert.Equal(102, Assert.Single(RadioController.Instance.StoreRemote).ID);
            }
        }

        [Fact]
        public void EditGivesAnUnreadRadioItsIDUnlessItsListHoldsIt()
        {
            using (MainScreen main = OpenMainWindow())
            {
                // No radio stand-in runs, so neither lab radio answers and both have ID 0.
                RadioSelectionControl local = Field<RadioSelectionControl>(main, "rscLocal");
                RadioInfo radio1 = Assert.Single(RadioController.Instance.StoreLocal, r => r.LocalIPAddress.ToString() == "192.168.11.1");
                RadioInfo radio0 = Assert.Single(RadioController.Instance.StoreLocal, r => r != radio1);
                // Edit takes the new ID from this text box.
                Field<TextBox>(main, "tbRemoteRadio").Text = "2002";
                local.SelectRadio(radio1);
                Assert.True(Field<Button>(main, "btnEdit").Enabled);

                Assert.Null(Click(main, "btnEdit"));
                Assert.Equal(2002, radio1.ID);
                Assert.Equal("12.0.7.210", Field<Label>(main, "lblCaiIP").Text);
                Assert.False(Field<Button>(main, "btnEdit").Enabled);

                local.SelectRadio(radio0);
                // 2002 is now held by radio1 in the same list, so radio0 is refused and keeps ID 0
                // and the name Unknown.
                Assert.Equal(Texts.GetString("MSG_SAME_RADIO"), Click(main, "btnEdit"));
                Assert.Equal(0, radio0.ID);
                Assert.Equal("Unknown", radio0.DeviceName);
            }
        }

        [Fact]
        public void WithNoRadiosTheListSaysNoneWereDetected()
        {
            string saved = Environment.GetEnvironmentVariable("PNP_DEVICES");
            Environment.SetEnvironmentVariable("PNP_DEVICES", "/nonexistent");
            try
            {
                using (Form form = new Form())
                {
                    RadioSelectionControl control = new RadioSelectionControl();
                    form.Controls.Add(control);
                    form.Show();
                    // RefreshRadios starts detection; the loop below pumps messages for up to 10 s
                    // until the label shows.
                    control.RefreshRadios();
                    Label none = Field<Label>(control, "lblNoRadiosDetected");
                    Stopwatch wait = Stopwatch.StartNew();
                    while (!none.Visible && wait.ElapsedMilliseconds < 10000)
                    {
                        Application.DoEvents();
                    }
                    Assert.True(none.Visible);
                    // The detecting panel is expected to be hidden once the label appears.
                    Assert.False(Field<Panel>(control, "pnlDetectingRadios").Visible);
                    // Shown from the window's own thread, or the label is never painted.
                    Assert.False(none.InvokeRequired);
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("PNP_DEVICES", saved);
            }
        }
    }
}
