/*
 * Models one PDU and converts it to and from bytes. The first header byte holds the PDU type and
 * the control, request-ack and extension flags. Two optional extension bytes split the 7-bit
 * sequence number and hold the encoding code. The payload is UTF-16 little-endian text.
 * ToByteArray writes the StructField-marked properties through Util.Write, then any nonzero
 * extension bytes, then the payload. ReadFromByteArray reverses this, following the extension
 * flags. Because extension bytes are written only when nonzero, a value of zero means absent.
 */
using System;
using System.Net;
using System.Text;
using Garlevik.Xnl.Constants;

namespace Garlevik.Tmp
{
    public class Message
    {
        #region Constants
        /// <summary>
        /// PDU type is the low four bits; 0x10 is the control flag; 0x40 requests an
        /// acknowledgment; 0x80 on a header byte means another header byte follows. The encoding
        /// code uses the low five bits of the third header.
        /// </summary>
        private const byte PDU_TYPE_MASK = 0x0F;
        private const byte CONTROL_MASK = 0x10;
        private const byte REQUEST_ACK_MASK = 0x40;
        private const byte EXTENSION_MASK = 0x80;
        private const byte ENCODING_MASK = 0x1F;
        #endregion

        #region Fields
        private byte _headFlag1;
        private Byte[] _addressField;
        private byte _octetExtBit1;
        private byte _octetExtBit2;
        private byte[] _payload;
        private IPAddress _fromIPAddress;
        private int _fromPort;
        #endregion

        #region Properties
        [StructField(Order = 1)]
        public virtual ushort Length
        {
            get
            {
                // For example, with no address, both extension bytes set and a 10-byte payload,
                // this gives 2 + 0 + 1 + 1 + 10 = 14.
                int length = 2 + Address.Length; // length in bytes =  header (2 bytes)  + AddressSize (1 byte) + Address

                if (this.SecondHeader != 0)
                    length++;

                if (this.ThirdHeader != 0)
                    length++;

                if (this.Payload != null)
                    length += this.Payload.Length; // Get the size of the text 

                return (ushort)length;
            }
            // Assignments are discarded, so the value is always computed from the current fields,
            // even after reading.
            set
            { }
        }

        [StructField(Order = 2)]
        public Byte FirstHeader
        {
            get { return _headFlag1; }
            set { _headFlag1 = value; }
        }

        [StructField(Order = 3)]
        public Byte AddressSize
        {
            get { return (Byte)this.Address.Length; }
            // Setting the size replaces Address with a zero-filled array of that many bytes.
            set { this.Address = new byte[value]; }
        }

        [StructField(Order = 4)]
        public byte[] Address
        {
            get { return _addressField; }
            set { _addressField = value; }
        }

        public bool ControlMessage
        {
            get { return (FirstHeader & CONTROL_MASK) != 0; }
        }

        public bool RequestAck
        {
            get { return (FirstHeader & REQUEST_ACK_MASK) != 0; }
            set 
            {
                // Only bit 0x40 changes; the type and other flags are kept.
                if (value) this.FirstHeader |= REQUEST_ACK_MASK;
                else this.FirstHeader &= unchecked((byte) ~REQUEST_ACK_MASK);
            }
        }

        public PduTypeEnum PduType
        {
            // For example, 0x1F & 0x0F gives 0x0F (Acknowledgment) and 0x20 & 0x0F gives 0
            // (Message).
            get { return (PduTypeEnum)(FirstHeader & PDU_TYPE_MASK); }
        }

        public byte SecondHeader
        {
            get { return _octetExtBit1; }
            set { _octetExtBit1 = value; }
        }

        public byte ThirdHeader
        {
            get { return _octetExtBit2; }
            set { _octetExtBit2 = value; }
        }

        public byte SequenceNumber
        {
            // Bits 0–4 come from the second header and bits 5–6 from the third. Seq 100 (0x64) is
            // stored as 0x04 and 0x60, and reads back as 0x64.
            get { return (byte)((this._octetExtBit2 & 0x60) | (this._octetExtBit1 & 0x1F)); }
            set
            {
                // The setter only ORs bits in, so setting twice merges values, and bit 7 is lost:
                // 200 (0xC8) reads back as 72 (0x48).
                _octetExtBit1 |= (byte)(value & 0x1F);
                // Sequence 0 sets no bits at all, so neither extension byte is written.
                if (_octetExtBit1 != 0)
                { // MSB of Sequence Number MUST be 0 so CCP doesn't confuse it with Octect Extension
                    this.FirstHeader |= EXTENSION_MASK;
                }
                this._octetExtBit2 |= (byte)(value & 0x60);
                // For example, seq 32 gives second header 0x80 (a link only) and, for a Message,
                // third header 0x20 | 0x04 = 0x24. Sequences 0–31 get no third byte and no
                // encoding code.
                if (this._octetExtBit2 != 0)
                {
                    this._octetExtBit1 |= EXTENSION_MASK;
                    this.FirstHeader |= EXTENSION_MASK;
                    if (this.PduType == PduTypeEnum.Message)
                    {
                        this._octetExtBit2 |= (byte)EncodingEnum.UnicodeLE;
                    }
                }
            }
        }

        public EncodingEnum Encoding
        {
            // Masking with 0x1F drops the sequence bits (0x60) stored in the same byte.
            get { return (EncodingEnum)(this._octetExtBit2 & ENCODING_MASK); }
            set
            {
                // Both extension flags are set so that the third byte is reachable when reading.
                this.FirstHeader |= EXTENSION_MASK;
                this._octetExtBit1 |= EXTENSION_MASK;
                this._octetExtBit2 |= (byte)value;
            }
        }

        public byte[] Payload
        {
            get { return _payload; }
            set { _payload = value; }
        }

        public string MessageText
        {
            get
            {
                if (this.Payload == null)
                    return String.Empty;

                // Little-endian UTF-16 with no byte-order mark; a null payload reads as an empty
                // string.
                UnicodeEncoding encoding = new UnicodeEncoding(false, false);
                return encoding.GetString(this.Payload);
            }
            set
            {
                UnicodeEncoding encoding = new UnicodeEncoding(false, false);
                this.Payload = encoding.GetBytes(value);
            }
        }


        public IPAddress FromIPAddress
        {
            get { return _fromIPAddress; }
            set { _fromIPAddress = value; }
        }

        public int FromPort
        {
            get { return _fromPort; }
            set { _fromPort = value; }
        }

        public int ID
        {
            get
            {
                // Payload layout read here: byte 0 is a count of ASCII digits that follow. For
                // example, {3, '4', '2', '7'} gives 427. A missing payload, a count past the end
                // or unparsable text gives 0.
                if (this.Payload == null || this.Payload.Length == 0)
                    return 0;

                int length = this.Payload[0];
                if (length > this.Payload.Length - 1)
                    return 0;

                System.Text.ASCIIEncoding ASCII = new System.Text.ASCIIEncoding();
                int i = 0;
                int.TryParse(ASCII.GetString(this.Payload, 1, length), out i);
                return i;
            }
        }
        #endregion

        #region Constructors

        private Message()
        {
            // Used by ReadFromByteArray; the empty Address keeps Length and AddressSize from
            // hitting null.
            this.Address = new byte[0];
        }

        public Message(PduTypeEnum type, bool Control)
        {
            this.Address = new byte[0];

            switch (type)
            {
                case PduTypeEnum.Message:

                    // 0x50 sets control (0x10) and request-ack (0x40). 0x20 sets bit 5, which none
                    // of this class's masks test. The Control argument only matters for Message.
                    if (Control)
                        // 0x50 = 0101 0000 = 0| 1| 0 1 0000 = Extend? | Control? | Request Ack? PduType
                        this.FirstHeader = 0x50; // control message
                    else
                        // 0x20 = 0010 0000 = 0| 0| 1 0 0000 = Extend? | Control? | Request Ack? PduType
                        this.FirstHeader = 0x20; // normal message
                    break;
                case PduTypeEnum.Acknowledgment:
                    // 0x1f = 0001 1111 = control flag set, PduType acknowledgment
                    this.FirstHeader = 0x1f;
                    break;
            }

        }
        #endregion

        #region Protected Members
        virtual public byte[] ToByteArray()
        {
            // 2 = length in bytes. length is just the payload in bytes, 2 header size. Buffer's length doenst include headers;
            byte[] buffer = new byte[2 + this.Length];
            // The extra 2 bytes hold the ushort Length field. For example, seq 100 and a 10-byte
            // payload with no address give Length 14 and a buffer of 16 bytes. Util.Write's return
            // value is used as the offset where the extension bytes start.
            int length = Util.Write(this, buffer, 0, ByteOrder.LITTLE_ENDIAN, false);

            // Zero-valued header bytes are skipped, matching how Length counts them.
            if (this.SecondHeader != 0)
            {
                buffer[length] = this.SecondHeader;
                length++;
            }

            if (this.ThirdHeader != 0)
            {
                buffer[length] = this.ThirdHeader;
                length++;
            }

            // Only Message PDUs get their payload copied.
            if (this.PduType == PduTypeEnum.Message && this.Payload != null)
                Array.Copy(this.Payload, 0, buffer, length, this.Payload.Length);

            return buffer;
        }


        static public Message ReadFromByteArray(byte[] data)
        {
            Message message = new Message();
            // Util.Read's return value is used as the offset of the first byte after the fixed
            // fields.
            int begin = Util.Read(message, data, 0, ByteOrder.LITTLE_ENDIAN, false);

            // The third byte is read only if the second byte's own 0x80 bit is set. Truncated data
            // just leaves the header at zero.
            if ((message.FirstHeader & EXTENSION_MASK) != 0 && begin < data.Length)
            {
                message.SecondHeader = data[begin];
                begin++;
            }
            if ((message.SecondHeader & EXTENSION_MASK) != 0 && begin < data.Length)
            {
                message.ThirdHeader = data[begin];
                begin++;
            }

            // Every remaining byte becomes payload whatever the PDU type; with none left, Payload
            // stays null.
            if (begin < data.Length)
            {
                message.Payload = new byte[data.Length - begin];
                Array.Copy(data, begin, message.Payload, 0, message.Payload.Length);
            }

            return message;
        }

        #endregion

        public override string ToString()
        {
            // Indices 1, 7 and 8 are never referenced, so FirstHeader and the raw extension bytes
            // are not printed.
            return String.Format("[Message: Length={0}, AddressSize={2}, Address={3}, ControlMessage={4}, RequestAck={5}, PduType={6}, SequenceNumber={9}, Encoding={10}, MessageText={11}, FromIPAddress={12}, FromPort={13}]",
                                                        this.Length, this.FirstHeader, this.AddressSize, this.Address, this.ControlMessage, this.RequestAck, this.PduType, this.SecondHeader, this.ThirdHeader, this.SequenceNumber, this.Encoding, this.MessageText, this.FromIPAddress, this.FromPort);
        }
    }
}
