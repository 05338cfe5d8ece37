/*
 * Shutdown broadcast with opcode 0xB40A, having the same function and reason fields and 4-byte
 * length as XcmpShutDownRequest.
 */
namespace Garlevik.Xcmp.Messages {
	public class XcmpShutDownBroadcast : XcmpMessage {

		public XcmpShutDownBroadcast() {
			XcmpOpcode = 0xB40A;
		}
		
		[StructField(Order=2)]
		public ShutDownFunction Function {
			get;
			set;
		}

		[StructField(Order=3)]
		public ShutdownReason Reason {
			get;
			set;
		}

		public override ushort Length {
			get {
				return 4;
			}
		}
	}
} // Garlevik.Xcmp.Messages
