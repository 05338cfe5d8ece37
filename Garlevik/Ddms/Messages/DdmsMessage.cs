/*
 * Models a DDMS message as a two-byte length prefix, a one-byte message ID, a two-byte dialog ID
 * and a list of TLVs, and converts it to and from bytes. ToByteArray sizes its buffer from Length,
 * which is recomputed from the TLVs on each read, so adding a TLV through addTlv changes the
 * encoded size with no further bookkeeping. ReadFromByteArray lets Util.Read fill the three header
 * properties, then walks the remaining bytes as tag, one-byte length and value, adding each TLV in
 * order.
 */
using System;
using Garlevik.Xnl.Constants;

namespace Garlevik.Ddms.Messages
{
    public enum DdmsMessageEnum : byte
    {
        ReliableNotify = 0x04,
        SubscribeV2 = 0x14,
        DeleteMobility = 0x15,
        UpdateMobility = 0x16
    }

    /// <summary>
    /// TLV types defined in DDMS-Signalling
    /// </summary>
    public enum MessageBodyTags
    {
        Expires = 0x01,
        Event = 0x02,
        SubscriptionState = 0x03,
        TCPPortNumber = 0x06,
        DeviceID = 0x0A,
        IPv4Address = 0x0D,
        PresenceState = 0x0E,
        SystemTag = 0x15,
        SystemConfiguration = 0x16,
        LEDomainIpAddress = 0x18,
        SiteIdTag = 0x19,
        SlotNumberTag = 0x1A,
        SlotTypeTag = 0x1B,
        PeerIdTag = 0x1C
    }

    public class DdmsMessage 
    {
        #region Properties

        private ushort _length;
        /// <summary>
        /// The Order values give the header fields' sequence, which Util.Read follows when filling
        /// them from received bytes.
        /// </summary>
        [StructField(Order = 1)]
        public ushort Length
        {
            // Counts the three bytes of message ID and dialog ID plus each TLV's encoded size,
            // excluding the two-byte prefix; the Expires, DeviceID and Event TLVs built with
            // lengths 1, 3 and 2 encode to 3, 5 and 4 bytes, giving 15.
            get
            {
                //message type and id (3 bytes) always exist
                ushort length = 3;
                if (MessageBody != null)
                {
                    foreach (var item in MessageBody)
                    {
                        length += (ushort)item.toByteArray().Length;
                    }
                }

                return length;
            }
            set { _length = value; }
        }

        [StructField(Order = 2)]
        public byte MessageID { get; set; }

        [StructField(Order = 3)]
        public ushort DialogID { get; set; }

        public Tlv[] MessageBody { get; set; }


        #endregion

        #region constructors

        public DdmsMessage() { }

        public DdmsMessage(DdmsMessageEnum msgType)
        {
            MessageID = (byte)msgType;
        }

        #endregion

        #region public methods

        public virtual byte[] ToByteArray()
        {
            byte[] message;
            int index = 0;
            ushort msgLength = Length;

            // Two extra bytes hold the length prefix, so a Length of 15 gives a 17-byte array.
            message = new byte[msgLength + 2];
            byte[] lengthBytes = BitConverter.GetBytes(msgLength);
            // The prefix bytes are reversed from BitConverter's order, as the dialog ID bytes are
            // below, so they go out big-endian on a little-endian host.
            Util.ReverseBytes(lengthBytes, 0, lengthBytes.Length);

            Array.Copy(lengthBytes, 0, message, 0, lengthBytes.Length);
            index += lengthBytes.Length;

            message[index] = MessageID;
            index += 1;

            if (!MessageID.Equals(DdmsMessageEnum.DeleteMobility) || !MessageID.Equals(DdmsMessageEnum.UpdateMobility))
            {
                byte[] dialogIDBytes = BitConverter.GetBytes(DialogID);
                Array.Reverse(dialogIDBytes);
                Array.Copy(dialogIDBytes, 0, message, index, dialogIDBytes.Length);
                index += dialogIDBytes.Length;
            }

            if (MessageBody != null)
            {
                foreach (Tlv tlv in MessageBody)
                {
                    byte[] tlvMessage = tlv.toByteArray();
                    int tlvLength = tlvMessage.Length;
                    Array.Copy(tlvMessage, 0, message, index, tlvLength);
                    index += tlvLength;
                }
            }

            return message;
        }

        public static DdmsMessage ReadFromByteArray(byte[] data)
        {
            DdmsMessage msg = new DdmsMessage();
            // MessageLength, MessageType and DialogID have the same datatypes and positions in every message
            int index = Util.Read(msg, data, 0, ByteOrder.BIG_ENDIAN, false);
            // Each pass reads one TLV; a tag with no length byte after it, or a length running
            // past the end of the data, ends parsing and keeps the TLVs read so far.
            while (index < data.Length)
            {

                byte tag = data[index];
                index++;
                if (index >= data.Length)
                {
                    break;
                }
                ushort tagLength = data[index];
                index++;
                if (tagLength > data.Length - index)
                {
                    break;
                }

                byte[] tagValue = new byte[tagLength];

                Array.Copy(data, index, tagValue, 0, tagLength);

                Tlv tlv;
                switch ((MessageBodyTags)tag)
                {
                    case MessageBodyTags.Expires:
                    case MessageBodyTags.TCPPortNumber:
                    case MessageBodyTags.SubscriptionState:
                        // These tags are read as integers: a shorter value is padded with trailing
                        // zeros to four bytes, so a one-byte value 0x3C becomes 60 on a
                        // little-endian host, and a longer value contributes only its first four
                        // bytes. The Tlv keeps the received length even though its Value becomes
                        // four bytes.
                        if (tagValue.Length < 4)
                        {
                            byte[] tmpValues = new byte[4];
                            int i;
                            for (i = 0; i < tagValue.Length; i++)
                            {
                                tmpValues[i] = tagValue[i];
                            }
                            for (; i < 4; i++)
                            {
                                tmpValues[i] = 0;
                            }
                            tagValue = tmpValues;
                        }
                        var intValue = BitConverter.ToInt32(tagValue, 0);
                        tlv = new Tlv(tag, tagLength, intValue);
                        break;
                    default:
                        tlv = new Tlv(tag, tagLength, tagValue);
                        break;
                }
                // move the data to next message 
                index += tagLength;
                msg.addTlv(tlv);
            }

            return msg;
        }

        #endregion

        #region protected methods

        /// <summary>
        /// Grows the body by copying it into an array one longer, keeping TLV order, which is the
        /// order ToByteArray writes them in.
        /// </summary>
        protected void addTlv(Tlv tlvObject)
        {
            if (MessageBody == null)
            {
                MessageBody = new Tlv[0];
            }
            int oldLength = MessageBody.Length;
            Tlv[] newMessageBody = new Tlv[oldLength + 1];
            Array.Copy(MessageBody, 0, newMessageBody, 0, oldLength);
            newMessageBody[oldLength] = tlvObject;
            MessageBody = newMessageBody;
        }

        #endregion
    }
}
