namespace Garlevik.Xcmp.Messages {
	/// <summary>
	/// 4 bytes: address type (1, an XNL device), address size (2), then the XNL address.
	/// </summary>
	public class XcmpDestinationAddress {

		public XcmpDestinationAddress() {
			AddressType = 1;
			AddressSize = 2;
		}

		[StructField(Order=1)]
		public byte AddressType {
			get;
			set;
		}

		[StructField(Order=2)]
		public byte AddressSize {
			get;
			set;
		}

		[StructField(Order=3)]
		public ushort Address {
			get;
			set;
		}

		public ushort Length {
			get {
				return 4;
			}
		}
	}
} // Garlevik.Xcmp.Messages
