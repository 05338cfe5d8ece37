namespace Garlevik.Xnl.Messages
{
    /// <summary>
    /// One XNL frame after its 2-byte length: a 12-byte big-endian header, then the payload.
    /// </summary>
    public class XnlMessage
    {
        byte[] _payload = new byte[0];

        [StructField(Order = 1)]
        public ushort Opcode { get; set; }

        [StructField(Order = 2)]
        public byte ProtocolId { get; set; }

        [StructField(Order = 3)]
        public byte Flags { get; set; }

        [StructField(Order = 4)]
        public ushort Destination { get; set; }

        [StructField(Order = 5)]
        public ushort Source { get; set; }

        [StructField(Order = 6)]
        public ushort TransactionId { get; set; }

        /// <summary>
        /// Setting it allocates a zeroed payload of that size, so the payload can be read next.
        /// </summary>
        [StructField(Order = 7)]
        public ushort PayloadLength
        {
            get { return (ushort)_payload.Length; }
            set { _payload = new byte[value]; }
        }

        [StructField(Order = 8)]
        public byte[] Payload
        {
            get { return _payload; }
            set { _payload = value; }
        }
    }
}
