/*
 * Radio status request with opcode 0x000E, asking for one status condition. Its 3 bytes are the
 * 2-byte opcode and the condition.
 */
using Garlevik.Xnl.Constants;

namespace Garlevik.Xcmp.Messages {
	public class XcmpRadioStatusRequest : XcmpMessage {

		StatusCondition _condition;
		
		[StructField(Order=2)]
		public StatusCondition Condition {
			get {
				return _condition;
			}
			set {
				_condition = value;
			}
		}

		public override ushort Length {
			get {
				return 3;
			}
		}

		public XcmpRadioStatusRequest(StatusCondition condition) {
			XcmpOpcode = 0x000E;
			_condition = condition;
		}
	}
} // Garlevik.Xcmp.Messages
