/*
 * Reply to a device management request, with opcode 0x8428, which is the request opcode with
 * 0x8000 set. It adds a result and a device state around the function, type and ID, for a fixed 7
 * bytes.
 */
namespace Garlevik.Xcmp.Messages {
	public class XcmpDevMgmtReply : XcmpMessage {

		public XcmpDevMgmtReply() {
			XcmpOpcode = 0x8428;
		}
		
		[StructField(Order=2)]
		public ResultCodes Result {
			get;
			set;
		}

		[StructField(Order=3)]
		public GobFunction Function {
			get;
			set;
		}

		[StructField(Order=4)]
		public DeviceType DeviceType {
			get;
			set;
		}

		[StructField(Order=5)]
		public byte DeviceID {
			get;
			set;
		}

		[StructField(Order=6)]
		public DeviceState State {
			get;
			set;
		}

		public override ushort Length {
			get {
				return 7;
			}
		}
	}
} // Garlevik.Xcmp.Messages
