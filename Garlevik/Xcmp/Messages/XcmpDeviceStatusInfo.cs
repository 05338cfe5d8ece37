/*
 * Holds a device type and status followed by a flat array of attribute/value byte pairs. The size
 * byte and the raw array are the serialized view of that same list.
 */
using System;

namespace Garlevik.Xcmp.Messages {

	public class XcmpDeviceStatusInfo {

		DeviceType _devType;
		DeviceStatus _devStatus;
		byte[] _devDescriptorArray = new byte[0];

		[StructField(Order=1)]
		public DeviceType DevType {
			get {
				return _devType;
			}

			set {
				_devType = value;
			}
		}

		[StructField(Order=2)]
		public DeviceStatus DevStatus {
			get {
				return _devStatus;
			}
			
			set {
				_devStatus = value;
			}
		}

		[StructField(Order = 3)]
		internal byte DeviceDescriptorStructSize {
			get {
				// The byte cast wraps past 255. For example, 128 pairs (256 bytes) gives 0.
				return (byte)_devDescriptorArray.Length;
			}
			
			set {
				// Replaces the list with a zero-filled array of the given size, discarding any
				// pairs already added.
				_devDescriptorArray = new byte[value];
			}
		}

		public int DeviceDescriptorArrayLength {
		    get {
		        // Counts pairs, not bytes, so an odd trailing byte is ignored.
		        return _devDescriptorArray.Length / 2;
		    }
		}

		[StructField(Order = 4)]
		byte[] DeviceDescriptor {
			get {
				return _devDescriptorArray;
			}
			
			set {
				_devDescriptorArray = value;
			}
		}

		public int Length {
			get {
				// Four fixed bytes plus the descriptor bytes, so two pairs give 8.
				return 4 + DeviceDescriptorStructSize;
			}
		}

		public XcmpDeviceStatusInfo() {
			_devType = DeviceType.IPPeripheral;
			_devStatus = DeviceStatus.PowerUpSuccess;
		}

		public void AddDeviceDescriptor(XcmpDeviceAttribute attribute, byte value) {
			// Grows the array by 2 bytes per call and never checks for an attribute already
			// present.
			byte[] tmpArray = new byte[_devDescriptorArray.Length + 2];
			Array.Copy(_devDescriptorArray,tmpArray,_devDescriptorArray.Length);
			tmpArray[_devDescriptorArray.Length] = (byte)attribute;
			tmpArray[_devDescriptorArray.Length + 1] = value;
			_devDescriptorArray = tmpArray;
    }

		public byte GetDeviceDecriptorValue(XcmpDeviceAttribute attribute) {
			// Returns the value of the first matching pair, so with duplicates the earliest entry
			// wins. Throws ArgumentException when no pair matches.
			for(int i=0;i < DeviceDescriptorArrayLength;i++) {
				if (DeviceDescriptor[2*i] == (byte)attribute) {
					return DeviceDescriptor[2*i+1];
				}
			}
			throw new ArgumentException("Attribute does not exist");
		}
	}
} // Garlevik.Xcmp.Messages
