/*
 * Writes a protocol value and then an optional destination address, little-endian, into a caller's
 * buffer, and returns the next free index so calls can be chained.
 */
using Garlevik.Xnl.Constants;

namespace Garlevik.Xcmp.Messages {
	public class XcmpDataDefinition {
		
		[StructField(Order=0)]
		public DataProtocol DataProtocol {
			get;
			set;
		}

		[StructField(Order=1)]
		public XcmpDestinationAddress Address {
			get;
			set;
		}

		public ushort Length {
			get {
				// One byte for the protocol plus the address length, so just 1 when Address is
				// null.
				return (ushort)(1 + (Address == null ? 0 : Address.Length));
			}
		}

		public int Write(byte[] data, int startIndex) {
			startIndex = Util.Write(this, data, startIndex, ByteOrder.LITTLE_ENDIAN, true);
			if(Address != null) {
				startIndex = Util.Write(Address, data, startIndex, ByteOrder.LITTLE_ENDIAN, true);
			}

			return startIndex;
		}

	}
} // Garlevik.Xcmp.Messages
