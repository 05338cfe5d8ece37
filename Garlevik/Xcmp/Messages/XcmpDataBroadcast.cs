/*
 * Serializes and parses the XCMP data broadcast in three parts: the message's own fields through
 * Util with its last argument true, then the destination address, then the data payload. Each part
 * starts at the index the call before returned, so Read and Write must keep this order. Length
 * sizes the buffer that Write fills.
 */
using Garlevik.Xnl.Constants;

namespace Garlevik.Xcmp.Messages {
	/// <summary>
	/// Opcode 0xB450, data of a session in either direction: opcode, destination address, data
	/// payload.
	/// </summary>
	public class XcmpDataBroadcast : XcmpMessage {

		public XcmpDataBroadcast() {
			XcmpOpcode = 0xB450;
			Destination = new XcmpDestinationAddress();
			DataPayload = new XcmpDataPayload();
		}

		public XcmpDestinationAddress Destination {
			get;
			set;
		}

		public XcmpDataPayload DataPayload {
			get;
			set;
		}

		public override ushort Length {
			get {
				// The 2 counts the opcode. For example, a 10-byte payload gives 2 + 4 + (5 + 10) =
				// 21.
				return (ushort)(2 + Destination.Length + DataPayload.Length);
			}
		}

		public override void Read(byte[] data) {
			int index = Util.Read(this, data, 0, ByteOrder.LITTLE_ENDIAN, true);
			index = Util.Read(Destination, data, index, ByteOrder.LITTLE_ENDIAN, false);
			// This runs to the end of the data, because reading PayloadLength allocates a payload
			// of that size before its bytes are read.
			Util.Read(DataPayload, data, index, ByteOrder.LITTLE_ENDIAN, false);
		}

		public override void Write(byte[] data, int startIndex) {
			startIndex = Util.Write(this, data, startIndex, ByteOrder.LITTLE_ENDIAN, true);
			startIndex = Util.Write(Destination, data, startIndex, ByteOrder.LITTLE_ENDIAN, false);
			Util.Write(DataPayload, data, startIndex, ByteOrder.LITTLE_ENDIAN, false);
		}
	}
} // Garlevik.Xcmp.Messages
