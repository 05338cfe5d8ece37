/*
 * Sends text messages through a RadioNetwork started on fresh Options for each test and checks
 * acknowledgements, with TmpController doing individual and group sends and a bare Tmp checking
 * reception. xUnit builds a new instance per test, so every test gets the network started in the
 * constructor, and Dispose disconnects the controller before stopping the network. Radio 104 is
 * absent from RemoteIds, which is how the tests get messages that are never acknowledged; the
 * group test polls the network's Log instead of waiting on a callback.
 */
using System;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using Garlevik.Tmp;
using Garlevik.Tmp.Controller;
using RadioStandIn;
using Xunit;

namespace ConfigAdvisorWinForms.Tests
{
    /// <summary>
    /// Text messages through the radio network stand-in in the lab (12.0.0.101-103 on lo).
    /// </summary>
    public class MessagingTests : IDisposable
    {
        /// <summary>
        /// Only radios 101 and 102 answer, so messages to 104 stay unacknowledged; TmsPort is the
        /// port the controller connects to below.
        /// </summary>
        private readonly Options _options = new Options { RemoteIds = { 101, 102 }, Groups = { 7 }, TmsPort = 4107, ArsPort = 4105 };
        private readonly RadioNetwork _network;
        private readonly TmpController _tmp = new TmpController();

        public MessagingTests()
        {
            _network = new RadioNetwork(_options);
            _network.Start();
        }

        public void Dispose()
        {
            // Disconnect also runs for the test that never connects, so it has to cope with no
            // connection.
            _tmp.Disconnect();
            _network.Stop();
        }

        [Fact]
        public void IndividualMessageIsAcknowledged()
        {
            ManualResetEvent acked = new ManualResetEvent(false);
            object tag = null;
            _tmp.Connect("192.168.10.2", _options.TmsPort, 12, 225);
            // A datagram that is no text message does not stop the listening.
            using (UdpClient stray = new UdpClient())
            {
                // One byte cannot parse as a text message; the ack that follows shows the listener
                // kept going after it.
                stray.Send(new byte[] { 1 }, 1, "192.168.10.2", _options.TmsPort);
            }
            // The pause lets the stray datagram arrive before the real send.
            Thread.Sleep(200);

            // The last argument is handed back to the callback when the ack arrives; the true
            // return only means the message went out, as the test with radio 104 shows.
            Assert.True(_tmp.SendIndividualMessage(101, 12, "Hello 101", t => { tag = t; acked.Set(); }, "radio 101"));

            Assert.True(acked.WaitOne(2000));
            Assert.Equal("radio 101", tag);
        }

        [Fact]
        public void ASequenceNumberStillWaitingIsTakenOverOnceTheNumbersWrap()
        {
            ManualResetEvent acked = new ManualResetEvent(false);
            object tag = null;
            _tmp.Connect("192.168.10.2", _options.TmsPort, 12, 225);
            // Each of the 128 sends to 104 takes a sequence number and none is ever acknowledged,
            // so afterwards every number is still waiting.
            for (int i = 0; i < 128; i++)
            {
                Assert.True(_tmp.SendIndividualMessage(104, 12, "Hello 104", t => { tag = t; acked.Set(); }, "radio 104"));
            }

            // This send has to reuse a waiting number; every callback writes tag, so "radio 101"
            // proves the ack reached this callback and not an old 104 one.
            Assert.True(_tmp.SendIndividualMessage(101, 12, "Hello 101", t => { tag = t; acked.Set(); }, "radio 101"));

            Assert.True(acked.WaitOne(2000));
            Assert.Equal("radio 101", tag);
        }

        [Fact]
        public void TmpHearsOnItsAddressAndOnAPortAlone()
        {
            ManualResetEvent heard = new ManualResetEvent(false);
            Tmp tmp = new Tmp(12, 225);
            tmp.OnMessageReceived += m => heard.Set();
            tmp.Connect("192.168.10.2", _options.TmsPort, true);
            // The heard event is set by what comes back to this Tmp after the send to radio 101.
            tmp.Send(101, "Hello 101", true);
            Assert.True(heard.WaitOne(2000));
            tmp.Disconnect();

            heard.Reset();
            // Connect with a port alone listens with no radio address; TmsPort + 1 keeps it off
            // the port the network uses.
            tmp.Connect(_options.TmsPort + 1);
            Message message = new Message(PduTypeEnum.Message, false);
            message.MessageText = "Hello PC";
            using (UdpClient radio = new UdpClient())
            {
                // The message comes from loopback, so reception does not depend on the address
                // given to the first Connect.
                radio.Send(message.ToByteArray(), message.ToByteArray().Length, "127.0.0.1", _options.TmsPort + 1);
            }
            Assert.True(heard.WaitOne(2000));
            tmp.Disconnect();
        }

        [Fact]
        public void MessageToMissingRadioIsNotAcknowledged()
        {
            ManualResetEvent acked = new ManualResetEvent(false);
            _tmp.Connect("192.168.10.2", _options.TmsPort, 12, 225);

            Assert.True(_tmp.SendIndividualMessage(104, 12, "Hello 104", t => acked.Set(), null));

            // A second passes with no ack, since 104 does not answer.
            Assert.False(acked.WaitOne(1000));
        }

        [Fact]
        public void IndividualMessageWithoutConnectIsNotSent()
        {
            // Without Connect the send is refused and returns false.
            Assert.False(_tmp.SendIndividualMessage(101, 12, "Hello", t => { }, null));
        }

        [Fact]
        public void GroupMessageReachesTheGroup()
        {
            // A null address is enough for group sends.
            _tmp.Connect(null, _options.TmsPort, 12, 225);

            Assert.True(_tmp.SendGroupMessage(7, 225, "Hello group 7"));

            Assert.True(SpinWait.SpinUntil(() => _network.Log.Any(l => l.Contains("225.0.0.7") && l.EndsWith("Hello group 7")), 2000));
        }
    }
}
