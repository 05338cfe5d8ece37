/*
 * Request with opcode 0x0415 carrying a TXControlFunction and a mode byte, both given to the
 * constructor. Its 4 bytes are the 2-byte opcode, the function and the mode.
 */
using Garlevik.Xnl.Constants;

namespace Garlevik.Xcmp.Messages {
	public class XcmpTxCtrlRequest : XcmpMessage {

		TXControlFunction _function;
		byte _mode;
		
		[StructField(Order=2)]
		public TXControlFunction Function {
			get {
				return _function;
			}
			set {
				_function = value;
			}
		}

		[StructField(Order=3)]
		public byte Mode {
			get {
				return _mode;
			}
			set {
				_mode = value;
			}
		}

		public override ushort Length {
			get {
				return 4;
			}
		}

		public XcmpTxCtrlRequest(TXControlFunction function, byte mode) {
			XcmpOpcode = 0x0415;
			_function = function;
			_mode = mode;
		}
	}
} // Garlevik.Xcmp.Messages
