namespace Garlevik.Xcmp.Messages {
	/// <summary>
	/// Reply to opcode 0x0450; 5 bytes: opcode, result, function, session ID.
	/// </summary>
	public class XcmpDataReply : XcmpMessage {

		public XcmpDataReply() {
			XcmpOpcode = 0x8450;
		}

		[StructField(Order=2)]
		public ResultCodes Result {
			get;
			set;
		}

		[StructField(Order=3)]
		public DataTransferFunction Function {
			get;
			set;
		}

		[StructField(Order=4)]
		public byte SessionID {
			get;
			set;
		}

		public override ushort Length {
			get {
				return 5;
			}
		}
	}
} // Garlevik.Xcmp.Messages
