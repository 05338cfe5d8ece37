/*
 * Holds one TLV as a tag, a declared length and raw value bytes, and encodes it as a tag byte, one
 * length byte, then the value. The declared Length, not the size of Value, decides how many value
 * bytes are encoded.
 */
using System;
using System.Text;

namespace Garlevik.Ddms.Messages
{
    public enum TlvSubscriptionState : uint
    {
        SubscriptionRejected = 0x01,
        SubscriptionAccpted = 0x02,
        SubscriptionTerminated = 0x03,
        SubscriptionRefresh = 0x04
    }

    public enum TlvPresenceState : byte
    {
        Unknown = 0,
        Present = 1,
        Absent = 2
    }
    
    public class Tlv
    {
        #region Properties

        /// <summary>
        /// Type of the message content (TlvMessageTypes)
        /// </summary>
        public byte Tag { get; set; }

        /// <summary>
        /// Length of the message in bytes
        /// </summary>
        public ushort Length { get; set; }

        /// <summary>
        /// Message value in byte array format
        /// </summary>
        public byte[] Value { get; set; }

        #endregion

        #region constructors

        public Tlv(byte tag, ushort length, int value)
        {
            Tag = tag;
            Length = length;
            // Value always gets the four bytes of the int, so a smaller Length encodes only the
            // leading bytes: Tlv(Expires, 1, 0) encodes as 0x01 0x01 0x00.
            Value = BitConverter.GetBytes(value);
        }

        public Tlv(byte tag, ushort length, byte[] value)
        {
            Tag = tag;
            Length = length;
            Value = value;
        }

        public Tlv(byte tag, ushort lenght, string value)
        {
            Tag = tag;
            Length = lenght;
            // Each char's two UTF-16 bytes are copied as they are, so "AB" becomes four bytes;
            // Length is taken as given, not derived from the string.
            byte[] encodedBytes = new byte[value.Length * 2];
            Buffer.BlockCopy(value.ToCharArray(), 0, encodedBytes, 0, encodedBytes.Length);
            Value = encodedBytes;
        }

        #endregion

        #region public methods

        /// <summary>
        /// Returns the byte array representation of the current TLV
        /// </summary>
        /// <returns>Byte array representation of the current TLV</returns>
        public virtual byte[] toByteArray()
        {

            int index = 0;
            ushort byteArrayLength = (ushort)(2 + Length);
            byte[] byteArrayData = new byte[byteArrayLength];
            byteArrayData[index] = Tag;
            index++;

            // Only the first byte of BitConverter's output is written, which is the low byte on a
            // little-endian host, so the encoded length is one byte, as ReadFromByteArray reads
            // it.
            byte[] temp = BitConverter.GetBytes(Length);
            byteArrayData[index] = temp[0];
            index++;

            var byteArrayValueLength = Value.Length;
            Array.Copy(Value, 0, byteArrayData, index, Length);
            index += byteArrayValueLength;
            return byteArrayData;
        }

        #endregion
    }
}
