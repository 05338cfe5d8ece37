using Garlevik.Xnl.Constants;

namespace Garlevik.Ars
{
    /// <summary>
    /// One ARS frame: a 2-byte little-endian length counting the bytes after it, then a header
    /// byte whose low four bits are the PDU type. The sender's identity is its CAI address.
    /// </summary>
    public class ArsMessage
    {
        private const byte PDU_TYPE_MASK = 0x0F;

        [StructField(Order = 1)]
        public ushort Length
        {
            get { return 1; }
            set { }
        }

        [StructField(Order = 2)]
        public byte Header { get; set; }

        public ArsPduTypeEnum PduType
        {
            get { return (ArsPduTypeEnum)(Header & PDU_TYPE_MASK); }
        }

        private ArsMessage()
        {
        }

        public ArsMessage(ArsPduTypeEnum type)
        {
            Header = (byte)type;
        }

        public byte[] ToByteArray()
        {
            byte[] buffer = new byte[2 + Length];
            Util.Write(this, buffer, 0, ByteOrder.LITTLE_ENDIAN, false);
            return buffer;
        }

        public static ArsMessage ReadFromByteArray(byte[] data)
        {
            ArsMessage message = new ArsMessage();
            Util.Read(message, data, 0, ByteOrder.LITTLE_ENDIAN, false);
            return message;
        }
    }
}
