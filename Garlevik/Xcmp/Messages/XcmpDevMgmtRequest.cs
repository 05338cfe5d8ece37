/*
 * Device management request with opcode 0x0428, naming a function and a device by type and ID. Its
 * fixed 5 bytes include the 2-byte opcode.
 */
namespace Garlevik.Xcmp.Messages {
	public class XcmpDevMgmtRequest : XcmpMessage {

		public XcmpDevMgmtRequest() {
			XcmpOpcode = 0x0428;
		}
		
		[StructField(Order=2)]
		public GobFunction Function {
			get;
			set;
		}

		[StructField(Order=3)]
		public DeviceType DeviceType {
			get;
			set;
		}

		[StructField(Order=4)]
		public byte DeviceID {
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
