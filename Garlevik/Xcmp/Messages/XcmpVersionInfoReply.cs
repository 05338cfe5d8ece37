/*
 * Version info reply with opcode 0x800F, read from byte 0, holding a result code and a string
 * Value that starts empty.
 */
using System;
using Garlevik.Xnl.Constants;

namespace Garlevik.Xcmp.Messages {
	public class XcmpVersionInfoReply : XcmpMessage {
		
		public XcmpVersionInfoReply() {
			XcmpOpcode = 0x800F;
			Value = "";
		}

		[StructField(Order=2)]
		public ResultCodes Result {
			get;
			set;
		}

		[StructField(Order=3)]
		public String Value {
			get;
			set;
		}

		public override ushort Length {
			get {
				// Value.Length counts characters, so "R01.02" gives 9.
				return (ushort)(3 + (Value != null ? Value.Length : 0));
			}
		}

    	public override void Read(byte[] data) {
			Util.Read(this, data, 0, ByteOrder.LITTLE_ENDIAN, true);
    	}
	}
} // Garlevik.Xcmp.Messages
