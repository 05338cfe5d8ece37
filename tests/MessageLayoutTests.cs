/*
 * Checks the byte layouts of the XCMP, text-message and DDMS messages by writing each into an
 * array and asserting the exact bytes, then reading them back with the matching Read or
 * ReadFromByteArray and comparing fields. Also checks how RadioInfo derives its CAI address and
 * display name from an ID and a network, how radios compare, and that SaveConfig and ReadConfig
 * keep local and remote radios through a file. Each test builds its own objects; only the config
 * test touches the file system and the shared RadioController.Instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using ConfigAdvisorWinForms;
using Garlevik;
using Garlevik.Ddms.Messages;
using Garlevik.Tmp;
using Garlevik.Xcmp.Messages;
using Xunit;

namespace ConfigAdvisorWinForms.Tests
{
    public class MessageLayoutTests
    {
        [Fact]
        public void DevInitStatusWritesItsStatusInfoAndReadsItBack()
        {
            XcmpDevInitStatus status = new XcmpDevInitStatus();
            status.DeviceStatusInfo = new XcmpDeviceStatusInfo();
            status.DeviceStatusInfo.AddDeviceDescriptor(XcmpDeviceAttribute.StandbyMode, 1);
            // Length sizes the buffer exactly: since skipping 10 bytes leaves the three descriptor
            // bytes asserted below, it comes to 13 here.
            byte[] data = new byte[status.Length];
            status.Write(data, 0);

            // Bytes 0 and 1 hold opcode 0xB400 low byte first, as the other XCMP messages here do
            // (0F 80 gives 0x800F below); bytes 6 to 9 go unchecked.
            Assert.Equal(new byte[] { 0x00, 0xB4, 2, 0, 0, 0 }, data.Take(6).ToArray());
            // The descriptor added above closes the message as a 2, then the attribute, then its
            // value 1.
            Assert.Equal(new byte[] { 2, (byte)XcmpDeviceAttribute.StandbyMode, 1 }, data.Skip(10).ToArray());
            XcmpDevInitStatus read = new XcmpDevInitStatus();
            // Read gets the whole array with no offset, so it parses from byte 0.
            read.Read(data);
            Assert.Equal(2u, read.XcmpVer);
            // DevInitType was never set before writing, so the value read back comes from what the
            // written object held from construction.
            Assert.Equal(DeviceInitType.DeviceInitStatus, read.DevInitType);
            Assert.Equal(1, read.DeviceStatusInfo.GetDeviceDecriptorValue(XcmpDeviceAttribute.StandbyMode));
        }

        [Fact]
        public void RadioStatusReplyReadsIdSerialAndRssi()
        {
            // CreateInstance with true also accepts a non-public constructor; the one instance is
            // then reused for three Read calls, each replacing the condition and its field.
            XcmpRadioStatusReply reply = (XcmpRadioStatusReply)Activator.CreateInstance(typeof(XcmpRadioStatusReply), true);
            // Layout: opcode 0x800E low byte first, a result byte, the condition byte, then the
            // payload; 00 00 03 E9 read big-endian gives 3 * 256 + 233 = 1001.
            reply.Read(new byte[] { 0x0E, 0x80, 0, (byte)StatusCondition.RadioId, 0, 0, 0x03, 0xE9 });
            Assert.Equal(StatusCondition.RadioId, reply.Condition);
            Assert.Equal(1001, reply.RadioID);

            reply.Read(new byte[] { 0x0E, 0x80, 0, (byte)StatusCondition.SerialNumber, (byte)'8', (byte)'7', (byte)'1' });
            Assert.Equal("871", reply.SerialNumber);
            // Length follows the bytes actually read, seven here, not a fixed size per condition.
            Assert.Equal(7, reply.Length);
            // 3684145 is 0x383731, the bytes '8', '7', '1' taken as one big-endian number, the
            // same way 1001 came from the payload above.
            Assert.Contains("Radio ID=3684145,", reply.ToString());

            reply.Read(new byte[] { 0x0E, 0x80, 0, (byte)StatusCondition.ReadRssi, 80, 128 });
            // The asserted -80.5 matches -(80 + 128 / 256), with the second byte as the fraction
            // in 256ths.
            Assert.Equal(-80.5, reply.Rssi);
        }

        [Fact]
        public void VersionInfoReplyReadsTextUpToItsEnd()
        {
            XcmpVersionInfoReply reply = new XcmpVersionInfoReply();
            // The text runs from byte 3 and stops at the zero byte, which is not kept in Value.
            reply.Read(new byte[] { 0x0F, 0x80, (byte)ResultCodes.Normal, (byte)'R', (byte)'0', (byte)'2', 0 });
            // 0x800F is rebuilt from 0F 80, so the low byte comes first on the wire.
            Assert.Equal(0x800F, reply.XcmpOpcode);
            Assert.Equal(ResultCodes.Normal, reply.Result);
            Assert.Equal("R02", reply.Value);
        }

        [Fact]
        public void RequestsWriteOpcodeLittleEndianThenTheirFields()
        {
            XcmpVersionInfoRequest request = new XcmpVersionInfoRequest();
            request.Type = VerInfoDeviceType.GobApp;
            // One spare byte and offset 1 check that Write starts where it is told: byte 0 must
            // stay 0.
            byte[] data = new byte[request.Length + 1];
            request.Write(data, 1);
            // Opcode 0x000F appears as 0F 00 and is followed by the device type byte, so Length is
            // three here.
            Assert.Equal(new byte[] { 0, 0x0F, 0x00, (byte)VerInfoDeviceType.GobApp }, data);
        }

        [Fact]
        public void TextMessageKeepsSequenceAckAndTextThroughItsExtensionHeaders()
        {
            Message sent = new Message(PduTypeEnum.Message, false);
            sent.SequenceNumber = 96;
            sent.MessageText = "Hello";
            sent.RequestAck = true;
            byte[] data = sent.ToByteArray();

            // The 10 equals two bytes for each of the five characters of "Hello"; the three 2s are
            // the bytes ahead of the text.
            Assert.Equal(2 + 2 + 2 + 10, data.Length);
            // ReadFromByteArray is static and builds a new Message, so these assertions check what
            // survived the bytes, not the sent object.
            Message read = Message.ReadFromByteArray(data);
            Assert.Equal(96, read.SequenceNumber);
            Assert.True(read.RequestAck);
            Assert.Equal(PduTypeEnum.Message, read.PduType);
            Assert.Equal("Hello", read.MessageText);

            Message plain = new Message(PduTypeEnum.Message, false);
            plain.MessageText = "Hi";
            Message readPlain = Message.ReadFromByteArray(plain.ToByteArray());
            // With no sequence number or ack request set, SecondHeader reads back as 0 and the
            // text is still found.
            Assert.Equal(0, readPlain.SecondHeader);
            Assert.Equal("Hi", readPlain.MessageText);
        }

        [Fact]
        public void DdmsSubscriptionIsReadBackWithItsTlvs()
        {
            SubscribeV2Message subscribe = new SubscribeV2Message();
            // createSubscribeMessageNOTUnkown fills the body with three TLVs tagged 01, 0A and 02,
            // the second carrying two value bytes.
            subscribe.createSubscribeMessageNOTUnkown();
            DdmsMessage read = DdmsMessage.ReadFromByteArray(subscribe.ToByteArray());

            Assert.Equal((byte)DdmsMessageEnum.SubscribeV2, read.MessageID);
            Assert.Equal(new byte[] { 0x01, 0x0A, 0x02 }, read.MessageBody.Select(t => t.Tag).ToArray());
            Assert.Equal(2, read.MessageBody[1].Length);

            // Length and dialog ID go big-endian, and a device ID's bytes are kept as they came.
            byte[] data = new SubscribeV2Message(7, new Tlv(0x01, 1, 0), new Tlv(0x0A, 3, new byte[] { 0, 0, 101 }), new Tlv(0x02, 2, 42)).ToByteArray();
            // With one tag and one length byte per TLV the body is 3 + 5 + 4 = 12 bytes, and 1
            // (message ID) + 2 (dialog ID) + 12 = 15 is the value in the first two bytes, so the
            // length does not count itself.
            Assert.Equal(new byte[] { 0, 15, (byte)DdmsMessageEnum.SubscribeV2, 0, 7 }, data.Take(5).ToArray());
            read = DdmsMessage.ReadFromByteArray(data);
            Assert.Equal(7, read.DialogID);
            Assert.Equal(new byte[] { 0, 0, 101 }, read.MessageBody[1].Value);
            // Leading zero bytes are dropped, so 00 00 65 prints as 101.
            Assert.Equal("101", Util.byteArrayDecimalToString(read.MessageBody[1].Value));
            // Writing the parsed message again yields the same bytes, so reading loses and
            // reorders nothing.
            Assert.Equal(data, read.ToByteArray());
        }

        [Fact]
        public void RadioCaiAddressComesFromItsIdAndNetwork()
        {
            RadioInfo r = new RadioInfo(0x010203, 12, 225, "remote");
            Assert.Equal(IPAddress.Parse("12.1.2.3"), r.CaiIPAddress);
            Assert.Equal("12.1.2.3 / 66051", r.DeviceName);
        }

        [Fact]
        public void RadiosOrderByIdThenNetwork()
        {
            RadioInfo r101 = new RadioInfo(101, 12, 225, "");
            // Only the ID and the CAI network take part: a different group network, 226 against
            // 225, still compares equal.
            Assert.Equal(0, r101.CompareTo(new RadioInfo(101, 12, 226, "")));
            Assert.True(r101.CompareTo(new RadioInfo(102, 12, 225, "")) < 0);
            // With equal IDs the network decides, and 12 sorts after 11.
            Assert.True(r101.CompareTo(new RadioInfo(101, 11, 225, "")) > 0);
        }

        [Fact]
        public void SavedConfigurationIsReadBack()
        {
            RadioInfo local = new RadioInfo();
            local.ID = 1001;
            local.LocalIPAddress = IPAddress.Parse("192.168.10.1");
            local.Type = RadioType.Mobile;
            local.DeviceName = "192.168.10.1 / 1001";
            RadioInfo remote = RadioController.Instance.NewRadio(101, 13, 226);
            // GetTempFileName creates an empty file; the finally deletes it whether or not an
            // assertion fails.
            string file = Path.GetTempFileName();
            try
            {
                RadioController.Instance.SaveConfig(file, new List<RadioInfo> { local }, new List<RadioInfo> { remote });
                List<RadioInfo> read = RadioController.Instance.ReadConfig(file);

                // Local radios come back ahead of remote ones, which the ID order 1001, 101 shows.
                Assert.Equal(new[] { 1001, 101 }, read.Select(r => r.ID).ToArray());
                Assert.Equal(new[] { "192.168.10.1 / 1001", "13.0.0.101 / 101" }, read.Select(r => r.DeviceName).ToArray());
                Assert.Equal(IPAddress.Parse("192.168.10.1"), read[0].LocalIPAddress);
                Assert.Equal(RadioType.MOBILE, read[0].Type);
                // Type was set only on the local radio; the remote one, made by NewRadio, reads
                // back as UNKNOWN.
                Assert.Equal(RadioType.UNKNOWN, read[1].Type);
                Assert.Equal(IPAddress.Parse("13.0.0.101"), read[1].CaiIPAddress);
                // The group network 226 given to NewRadio is kept through the file.
                Assert.Equal(226, read[1].CaiGroupNetworkID);
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
