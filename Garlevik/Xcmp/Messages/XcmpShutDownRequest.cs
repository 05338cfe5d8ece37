/*
 * Shutdown request with opcode 0x040A, carrying a function and a reason. Its fixed 4 bytes include
 * the 2-byte opcode.
 */
namespace Garlevik.Xcmp.Messages {
	public class XcmpShutDownRequest : XcmpMessage {

		public XcmpShutDownRequest() {
			XcmpOpcode = 0x040A;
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
