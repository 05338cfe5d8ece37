using Garlevik.Xnl.Constants;

namespace Garlevik.Xcmp.Messages {
	/// <summary>
	/// Opcode 0x0450, opens or ends a data session; 9 bytes: opcode, function, data definition
	/// (protocol, destination address), session ID.
	/// </summary>
	public class XcmpDataRequest : XcmpMessage {

		public XcmpDataRequest() {
			XcmpOpcode = 0x0450;
		}

		[StructField(Order=2)]
		public DataTransferFunction Function {
			get;
			set;
		}

		public XcmpDataDefinition DataDefinition {
			get;
			set;
		}

		public byte SessionID {
			get;
			set;
		}

		public override ushort Length {
			get {
				return (ushort)(4 + DataDefinition.Length);
			}
		}

		public override void Write(byte[] data, int startIndex) {
			startIndex = Util.Write(this, data, startIndex, ByteOrder.LITTLE_ENDIAN, true);
			startIndex = DataDefinition.Write(data, startIndex);
			data[startIndex] = SessionID;
		}
	}
} // Garlevik.Xcmp.Messages
