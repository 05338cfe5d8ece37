/*
 * Reply to a shutdown request, with opcode 0x840A, which is the request opcode with 0x8000 set. It
 * puts a result code before the function and reason, for 5 bytes.
 */
namespace Garlevik.Xcmp.Messages {
	public class XcmpShutDownReply : XcmpMessage {

		public XcmpShutDownReply() {
			XcmpOpcode = 0x840A;
		}
		
		[StructField(Order=2)]
		public ResultCodes Result {
			get;
			set;
		}

		[StructField(Order=3)]
		public ShutDownFunction Function {
			get;
			set;
		}

		[StructField(Order=4)]
		public ShutdownReason Reason {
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
