using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using ConfigAdvisorWinForms.View;
using ConfigAdvisorWinForms.View.Controls;
using Garlevik;
using Xunit;

namespace ConfigAdvisorWinForms.Tests
{
    [Collection("lab")]
    public class MainScreenTests
    {
        private static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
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
            RadioController.Instance.StoreLocal.Clear();
            try
            {
                using (MainScreen main = new MainScreen())
                {
                    main.Show();
                    Stopwatch wait = Stopwatch.StartNew();
                    while (RadioController.Instance.StoreLocal.Count == 0 && wait.ElapsedMilliseconds < 20000)
                    {
                        Application.DoEvents();
                    }
                    RadioInfo detected = Assert.Single(RadioController.Instance.StoreLocal);
                    Assert.Equal("192.168.10.1 / 1001", detected.DeviceName);

                    Field<RadioSelectionControl>(main, "rscLocal").SelectRadio(detected);
                    Application.DoEvents();
                    Assert.Equal("1001", Field<Label>(main, "lblRadioID").Text);
                    Assert.Equal("12.0.3.233", Field<Label>(main, "lblCaiIP").Text);
                    Assert.Equal("192.168.10.1", Field<Label>(main, "lblNetIP").Text);
                    Assert.Equal("USB", Field<Label>(main, "lblService").Text);
                    main.Close();
                }
            }
            finally
            {
                radio.Stop();
                RadioController.Instance.StoreLocal.Clear();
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
                    control.RefreshRadios();
                    Label none = Field<Label>(control, "lblNoRadiosDetected");
                    Stopwatch wait = Stopwatch.StartNew();
                    while (!none.Visible && wait.ElapsedMilliseconds < 10000)
                    {
                        Application.DoEvents();
                    }
                    Assert.True(none.Visible);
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
