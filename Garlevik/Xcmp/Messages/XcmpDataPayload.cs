namespace Garlevik.Xcmp.Messages {
	/// <summary>
	/// The data part of a data broadcast: session state, session ID, message type, a 2-byte
	/// payload length, then the payload.
	/// </summary>
	public class XcmpDataPayload {

		byte[] _payload = new byte[0];

		[StructField(Order=1)]
		public DataSessionState SessionState {
			get;
			set;
		}

		[StructField(Order=2)]
		public byte SessionID {
			get;
			set;
		}

		[StructField(Order=3)]
		public GobFlashMessageType MessageType {
			get;
			set;
		}

		/// <summary>
		/// Setting it allocates a zeroed payload of that size, so the payload can be read next.
		/// </summary>
		[StructField(Order=4)]
		public ushort PayloadLength {
			get {
				return (ushort)_payload.Length;
			}
			set {
				_payload = new byte[value];
			}
		}

		[StructField(Order=5)]
		public byte[] Payload {
			get {
				return _payload;
			}
			set {
				_payload = value;
			}
		}

		public ushort Length {
			get {
				return (ushort)(5 + _payload.Length);
			}
		}
	}
} // Garlevik.Xcmp.Messages
