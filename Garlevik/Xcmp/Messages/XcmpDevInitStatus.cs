/*
 * Device-init status message with opcode 0xB400, defaulting to version 2 and type
 * DeviceInitStatus. Only for that type does Read parse, and Write emit, a device status info block
 * after the 7-byte head.
 */
using Garlevik.Xnl.Constants;

namespace Garlevik.Xcmp.Messages {
	public class XcmpDevInitStatus : XcmpMessage {

		uint _xcmpVer;
		DeviceInitType _devInitType;
		XcmpDeviceStatusInfo _deviceStatusInfo;

		[StructField(Order=2)]
		public uint XcmpVer {
			get {
				return _xcmpVer;
			}
			set {
				_xcmpVer = value;
			}
		}

		[StructField(Order = 3)]
		public DeviceInitType DevInitType {
			get {
				return _devInitType;
			}
			set {
				_devInitType = value;
			}
		}

		public XcmpDeviceStatusInfo DeviceStatusInfo {
			get {
				return _deviceStatusInfo;
			}
			set {
				_deviceStatusInfo = value;
			}
		}

		public override ushort Length {
		    get {
        		// The head is always 7 bytes. For example, a block with two descriptor pairs (4 +
        		// 4 bytes) gives 15.
        		return (ushort)(7 + (_deviceStatusInfo == null ? 0 : _deviceStatusInfo.Length));
		    }
		}

		public XcmpDevInitStatus() {
			XcmpOpcode = 0xB400;
			_xcmpVer = 2;
			_devInitType = DeviceInitType.DeviceInitStatus;
		}

		public override void Read(byte[] data) {
			Util.Read(this, data, 0, ByteOrder.LITTLE_ENDIAN, true);
			if(DevInitType == DeviceInitType.DeviceInitStatus) {
				XcmpDeviceStatusInfo deviceStatusInfo = new XcmpDeviceStatusInfo();
				// Length is taken before DeviceStatusInfo is assigned, so with no block attached
				// it is 7 and the block is parsed big-endian from byte 7.
				Util.Read(deviceStatusInfo, data, Length, ByteOrder.BIG_ENDIAN, false);
				DeviceStatusInfo = deviceStatusInfo;
			}
		}

		public override void Write(byte[] data, int startIndex) {
			Util.Write(this, data, startIndex, ByteOrder.LITTLE_ENDIAN, true);
			if(DeviceStatusInfo != null && DevInitType == DeviceInitType.DeviceInitStatus) {
				// startIndex + Length - block length works out to startIndex + 7, just after the
				// head.
				Util.Write(DeviceStatusInfo, data, startIndex + Length - DeviceStatusInfo.Length, ByteOrder.LITTLE_ENDIAN, false);
			}
		}
	}
} // Garlevik.Xcmp.Messages
