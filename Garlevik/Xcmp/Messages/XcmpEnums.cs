namespace Garlevik.Xcmp.Messages {
	/// <summary>
	/// The XCMP field values, one byte each on the wire (DeviceStatus two). Only the values the
	/// program names are listed; the radio stand-in uses the same numbers.
	/// </summary>
	public enum StatusCondition : byte {
		ReadRssi = 0x01,
		RadioId = 0x02,
		SerialNumber = 0x03,
		OptionBoard = 0x04,
		txFreqOffsetStatus = 0x05,
		current_channel = 0x06,
		current_zone = 0x07,
		softpot = 0x08,
		rxfreqoffset4linetune = 0x09,
		rxfreqoffsetenabled = 0x0A,
	}

	public enum VerInfoDeviceType : byte {
		RadioAppFirmware = 0x00,
		GOB = 0x01,
		GobApp = 0x02,
	}

	public enum ResultCodes : byte {
		Normal = 0x00,
	}

	public enum DeviceInitType : byte {
		DeviceInitStatus = 0x00,
	}

	public enum DeviceType : byte {
		IPPeripheral = 0x01,
	}

	public enum DeviceStatus : ushort {
		PowerUpSuccess = 0x0000,
	}

	public enum DeviceState : byte {
	}

	public enum XcmpDeviceAttribute : byte {
		StandbyMode = 0x01,
	}

	public enum GobFunction : byte {
	}

	public enum ShutDownFunction : byte {
	}

	public enum ShutdownReason : byte {
	}

	public enum TXControlFunction : byte {
	}

	public enum TestPatternType : byte {
	}

	public enum DataTransferFunction : byte {
		Connection = 0x01,
		DataEnd = 0x02,
	}

	public enum DataProtocol : byte {
		Sharp = 0x00,
		Broadcast = 0x01,
	}

	public enum DataSessionState : byte {
		SessionInProgress = 0x01,
	}

	public enum GobFlashMessageType : byte {
		Identification = 0x01,
	}
} // Garlevik.Xcmp.Messages
