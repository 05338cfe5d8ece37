using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ConfigAdvisorWinForms.View;
using Garlevik;
using Garlevik.Ars;
using Garlevik.Ars.Controller;
using Garlevik.Ddms;
using Garlevik.Ddms.Messages;
using RadioStandIn;
using Xunit;

namespace ConfigAdvisorWinForms.Tests
{
    /// <summary>
    /// ARS queries and the DDMS subscription through the radio network stand-in in the lab, and
    /// the Discover window, which reads the settings.
    /// </summary>
    [Collection("lab")]
    public class DiscoveryTests : IDisposable
    {
        /// <summary>
        /// The tests expect 101 and 102 to answer ARS queries, and DDMS to give 102 presence 2 and
        /// the other two presence 1.
        /// </summary>
        private readonly Options _options = new Options { RemoteIds = { 101, 102, 103 }, AbsentIds = { 102 }, TmsPort = 4207, ArsPort = 4205, DdmsPort = 4206 };
        private readonly RadioNetwork _network;

        public DiscoveryTests()
        {
            _network = new RadioNetwork(_options);
            _network.Start();
        }

        public void Dispose()
        {
            _network.Stop();
        }

        [Fact]
        public void ArsQueryRangeFindsTheRadiosInIt()
        {
            // A repeated answer from one radio overwrites its entry, so each ID counts once.
            ConcurrentDictionary<int, ArsPduTypeEnum> found = new ConcurrentDictionary<int, ArsPduTypeEnum>();
            ArsController ars = new ArsController();
            ars.Disconnect();
            ars.OnMessageReceived += (message, from) =>
            {
                byte[] ip = from.Address.GetAddressBytes();
                found[(ip[1] << 16) + (ip[2] << 8) + ip[3]] = message.PduType;
            };
            ars.Connect("192.168.10.2", _options.ArsPort);

            // IDs 99 and 100 are not in RemoteIds, and 103 is never queried, so only 101 and 102
            // may appear.
            for (int id = 99; id <= 102; id++)
            {
                ars.SendQuery(id, 12);
            }
            // Answers arrive asynchronously, and this fixed one-second wait is all the time they
            // get before the disconnect.
            Thread.Sleep(1000);
            ars.Disconnect();

            Assert.Equal(new[] { 101, 102 }, found.Keys.OrderBy(id => id));
            Assert.All(found.Values, type => Assert.Equal(ArsPduTypeEnum.QueryResponse, type));
        }

        [Fact]
        public void ArsConnectOnAForeignAddressRaisesOnError()
        {
            object error = null;
            ArsController ars = new ArsController();
            ars.OnError += obj => error = obj;

            ars.Connect("192.168.10.9", _options.ArsPort);

            Assert.NotNull(error);
        }

        [Fact]
        public void DdmsSubscriptionReportsEveryRadioAndItsPresence()
        {
            ConcurrentDictionary<string, string> presence = new ConcurrentDictionary<string, string>();
            DdmsClient ddms = new DdmsClient();
            ddms.OnMessageReceived += message =>
            {
                // Only message 0x04 is counted: the value of tag 0x0A becomes the key and that of
                // tag 0x0E the value, both as decimal strings, which gives entries such as 101=1.
                if (message.MessageID == 0x04)
                {
                    presence[Util.byteArrayDecimalToString(message.MessageBody.First(t => t.Tag == 0x0A).Value)] =
                        Util.byteArrayDecimalToString(message.MessageBody.First(t => t.Tag == 0x0E).Value);
                }
            };
            Exception connectError = null;
            // The callback records an EndConnect failure instead of throwing on the callback
            // thread, and it sends the subscription anyway; that failure is asserted only after
            // the content check.
            ddms.BeginConnect(_options.Address, _options.DdmsPort, ar =>
            {
                try
                {
                    ddms.EndConnect(ar);
                }
                catch (Exception e)
                {
                    connectError = e;
                }
                SubscribeV2Message request = new SubscribeV2Message();
                request.createSubscribeMessageNOTUnkown();
                ddms.Send(request);
            }, null);

            // SpinUntil returns false after 3 s if fewer than three radios have reported.
            Assert.True(SpinWait.SpinUntil(() => presence.Count == 3, 3000));
            ddms.Disconnect();
            Assert.Equal(new[] { "101=1", "102=2", "103=1" }, presence.Select(p => p.Key + "=" + p.Value).OrderBy(p => p));
            Assert.Null(connectError);
        }

        [Fact]
        public void ADdmsServerThatHangsUpEndsTheReadsAndOneThatResetsIsReported()
        {
            // Port 0 lets the system pick a free port, which is read back from LocalEndpoint.
            TcpListener server = new TcpListener(IPAddress.Loopback, 0);
            server.Start();
            try
            {
                foreach (bool reset in new[] { false, true })
                {
                    object error = null;
                    DdmsClient ddms = new DdmsClient();
                    ddms.OnError += obj => error = obj;
                    ddms.Connect(IPAddress.Loopback, ((IPEndPoint)server.LocalEndpoint).Port);
                    Socket accepted = server.AcceptSocket();
                    // Linger on with a timeout of 0 makes Close send a reset; with linger off the
                    // socket closes gracefully.
                    accepted.LingerState = new LingerOption(reset, 0);
                    // Process CPU time is sampled just before the close, and the whole process,
                    // not only the client, may use under 500 ms of it during the following second.
                    TimeSpan cpu = System.Diagnostics.Process.GetCurrentProcess().TotalProcessorTime;
                    accepted.Close();
                    Thread.Sleep(1000);

                    // A client reading on after the hang-up would keep a processor busy.
                    Assert.True(System.Diagnostics.Process.GetCurrentProcess().TotalProcessorTime - cpu < TimeSpan.FromMilliseconds(500));
                    // Only the reset is expected to raise OnError; a graceful hang-up should end
                    // the reads silently.
                    Assert.Equal(reset, error != null);
                    ddms.Disconnect();
                }
            }
            finally
            {
                server.Stop();
            }
        }

        [Fact]
        public void AnArsAnswerArrivingOnTheDdmsTabDoesNotShiftTheRadiosAdded()
        {
            const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;
            List<RadioInfo> added = null;
            using (ARSDiscoverScreen screen = new ARSDiscoverScreen())
            {
                screen.OnCloseWindow += radios => added = radios;
                screen.Show();
                // The fields and handlers are found by name, so renaming them in ARSDiscoverScreen
                // breaks this test only when it runs.
                TabControl tabs = (TabControl)typeof(ARSDiscoverScreen).GetField("tabControl1", Private).GetValue(screen);
                // Index 1 is the DDMS tab; DoEvents lets the switch be processed before the
                // handlers are called.
                tabs.SelectedIndex = 1;
                Application.DoEvents();

                // An answer to an ARS query sent before the switch, then the DDMS server's report of 101.
                typeof(ARSDiscoverScreen).GetMethod("ars_OnMessageReceived", Private).Invoke(screen,
                    new object[] { new ArsMessage(ArsPduTypeEnum.QueryResponse), new IPEndPoint(IPAddress.Parse("12.0.0.103"), 4005) });
                typeof(ARSDiscoverScreen).GetMethod("ddms_OnMessageReceived", Private).Invoke(screen,
                    new object[] { DdmsMessage.ReadFromByteArray(new byte[] { 0, 11, 0x04, 0, 1, 0x0A, 3, 0, 0, 101, 0x0E, 1, 1 }) });
                ((ListBox)typeof(ARSDiscoverScreen).GetField("lbRadiosDDMS", Private).GetValue(screen)).SetSelected(0, true);
                ((Button)typeof(ARSDiscoverScreen).GetField("btnAddItems", Private).GetValue(screen)).PerformClick();
            }

            Assert.Equal(101, Assert.Single(added).ID);
        }
    }
}
