/*
 * Base for the messages here. It holds the 2-byte opcode as serialized field 1, so subclasses
 * number their fields from 2 and add to a base Length of 2. XnlMessage carries no field attribute
 * and is not serialized.
 */
using Garlevik.Xnl.Constants;
using Garlevik.Xnl.Messages;

namespace Garlevik.Xcmp.Messages {
	public class XcmpMessage {

		ushort _xcmpOpcode;

		[StructField(Order=1)]
		public ushort XcmpOpcode {
			get {
				return _xcmpOpcode;
			}
			set	{
				_xcmpOpcode = value;
			}
		}

		public XnlMessage XnlMessage {
			get;
			set;
		}

		public virtual ushort Length {
			get {
				return 2;
			}
		}

		internal XcmpMessage() {
		}

		public virtual void Read(byte[] data) {
			Util.Read(this, data, 0, ByteOrder.LITTLE_ENDIAN, true);
		}

		public virtual void Write(byte[] data, int startIndex) {
			Util.Write(this, data, startIndex, ByteOrder.LITTLE_ENDIAN, true);
		}
	}
} // Garlevik.Xcmp.Messages
