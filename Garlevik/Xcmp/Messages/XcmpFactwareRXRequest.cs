/*
 * Request with opcode 0x001B carrying a test pattern, time, modulation type and RSSI sample count
 * in 7 bytes. All four fields are private and the class never sets them.
 */
namespace Garlevik.Xcmp.Messages {
	public class XcmpFactwareRXRequest : XcmpMessage {

		public XcmpFactwareRXRequest() {
			XcmpOpcode = 0x001B;
		}
		
		[StructField(Order=2)]
		private TestPatternType TestPattern {
			get;
			set;
		}

		[StructField(Order=3)]
		private byte Time {
			get;
			set;
		}

		[StructField(Order=4)]
		private byte ModulationType {
			get;
			set;
		}

		[StructField(Order=5)]
		private ushort NumOfRSSISamples {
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
