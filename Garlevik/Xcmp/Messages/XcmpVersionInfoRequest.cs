/*
 * Version info request with opcode 0x000F, naming the VerInfoDeviceType to query. It is 3 bytes:
 * the opcode plus the type.
 */
using System;
using Garlevik.Xnl.Constants;

namespace Garlevik.Xcmp.Messages {

	public class XcmpVersionInfoRequest : XcmpMessage {

		public XcmpVersionInfoRequest() {
			XcmpOpcode = 0x000F;
		}
		
		[StructField(Order=2)]
		public VerInfoDeviceType Type {
			get;
			set;
		}

		public override ushort Length {
			get {
				return 3;
			}
		}
	}
} // Garlevik.Xcmp.Messages
