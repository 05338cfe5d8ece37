/*
 * Runs one XNL connection to a radio and carries XCMP messages inside XNL data messages. Connect
 * does the handshake on the caller's thread: it waits for the master's status broadcast, asks for
 * an auth key, answers the 8-byte challenge with TEA and takes the address it is assigned. It then
 * starts ReadLoop on a background thread. Every frame goes out through Send under _sendLock.
 * SendXcmp stores the caller's state per opcode in _states, and Received takes it back when the
 * reply with that opcode plus 0x8000 arrives. When a read fails, ReadLoop ends by calling
 * Disconnect.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Garlevik.Xcmp.Exceptions;
using Garlevik.Xcmp.Messages;
using Garlevik.Xnl;
using Garlevik.Xnl.Constants;
using Garlevik.Xnl.Messages;

namespace Garlevik.Xcmp {
	/// <summary>
	/// The XNL/XCMP client: a TCP link to the radio, authenticated with TEA, carrying XCMP in XNL
	/// data messages. Received messages are raised on the link's reading thread.
	/// </summary>
	public class Xcmp : IXcmp {

		/// <summary>
		/// These are XNL header opcodes; XCMP opcodes travel inside the payload of DataMessage.
		/// </summary>
		const ushort MasterStatusBroadcast = 0x0002;
		const ushort DeviceAuthKeyRequest = 0x0004;
		const ushort DeviceAuthKeyReply = 0x0005;
		const ushort DeviceConnectionRequest = 0x0006;
		const ushort DeviceConnectionReply = 0x0007;
		const ushort DeviceSysMapBroadcast = 0x0009;
		const ushort DataMessage = 0x000B;
		const ushort DataMessageAck = 0x000C;
		/// <summary>
		/// The ProtocolId that marks a DataMessage as carrying XCMP.
		/// </summary>
		const byte XcmpProtocol = 1;

		TcpClient _client;
		NetworkStream _stream;
		Thread _reader;
		/// <summary>
		/// Disconnect can clear it from any thread while ReadLoop and SendXcmp read it, hence
		/// volatile.
		/// </summary>
		volatile bool _connected;
		/// <summary>
		/// The XNL address of the master that sent the status broadcast; XCMP sent with destination
		/// 0 goes here.
		/// </summary>
		ushort _master;
		/// <summary>
		/// This is the Source stamped on every frame. It is 0 during the first handshake step, then
		/// takes the address from the auth key reply, then the one from the connection reply.
		/// </summary>
		ushort _address;
		/// <summary>
		/// This is incremented before each XCMP send and wraps from 65535 to 0.
		/// </summary>
		ushort _transactionId;
		readonly object _sendLock = new object();
		/// <summary>
		/// The state of the last request sent with each opcode, until its reply arrives.
		/// </summary>
		readonly Dictionary<ushort, object> _states = new Dictionary<ushort, object>();

		public event Action OnConnect;
		public event Action<XcmpMessage, object> OnMessageReceived;
		public event Action<SysmapDevice[]> OnSysMapBroadcast;

		/// <summary>
		/// Opens the link and authenticates: authKey is four hex words separated by spaces, delta
		/// one hex word. Returns once the radio has accepted the connection and OnConnect has run.
		/// </summary>
		public void Connect(string ip, int port, string authKey, string delta) {
			if(_connected) {
				throw new XcmpRadioAlreadyConnectedException("Already connected");
			}
			IPAddress address;
			uint teaDelta = 0;
			// A null key splits into no words and so fails the count of four. The delta is parsed
			// before the key words, and a failure stops at the first bad value.
			string[] words = (authKey ?? "").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			uint[] key = new uint[4];
			bool valid = IPAddress.TryParse(ip, out address) && words.Length == 4 &&
				UInt32.TryParse(delta, NumberStyles.HexNumber, null, out teaDelta);
			for(int i = 0; valid && i < 4; i++) {
				valid = UInt32.TryParse(words[i], NumberStyles.HexNumber, null, out key[i]);
			}
			if(!valid) {
				throw new XcmpInvalidParameterException("Invalid address, key or delta");
			}
			try {
				_client = new TcpClient();
				_client.Connect(address, port);
				// During the handshake each read waits at most five seconds. When it times out,
				// the stream throws and the catch below wraps the error.
				_client.ReceiveTimeout = 5000;
				_stream = _client.GetStream();
				_address = 0;
				// Expect drops frames with any other opcode, so the master's address comes from
				// the first status broadcast seen.
				_master = Expect(MasterStatusBroadcast).Source;
				Send(DeviceAuthKeyRequest, 0, _master, 0, new byte[0]);
				byte[] reply = Expect(DeviceAuthKeyReply).Payload;
				// The auth key reply's payload holds a 2-byte big-endian temporary address, then
				// the 8-byte challenge. A shorter payload throws and ends up wrapped below.
				_address = (ushort)(reply[0] << 8 | reply[1]);
				byte[] challenge = new byte[8];
				Array.Copy(reply, 2, challenge, 0, 8);
				Send(DeviceConnectionRequest, 0, _master, 0, Tea.Encrypt(challenge, key, teaDelta));
				reply = Expect(DeviceConnectionReply).Payload;
				// The first byte is 1 on acceptance; bytes 1 and 2 hold the address to use from
				// then on.
				if(reply[0] != 1) {
					throw new UnknownErrorException("The radio refused the connection");
				}
				_address = (ushort)(reply[1] << 8 | reply[2]);
				// A timeout of zero means reads never time out, so ReadLoop can block between
				// messages.
				_client.ReceiveTimeout = 0;
			} catch(Exception e) {
				// _connected is still false here, so Connect can be called again.
				_client.Close();
				// Exceptions of the XcmpException family pass through unchanged; any other is
				// wrapped.
				if(e is XcmpException) {
					throw;
				}
				throw new UnknownErrorException(e);
			}
			// This must be set before the reader starts, because ReadLoop stops at once while it
			// is false.
			_connected = true;
			_reader = new Thread(ReadLoop);
			_reader.IsBackground = true;
			_reader.Start();
			// OnConnect runs on the caller's thread while the reader is already running, so
			// messages can be raised before it returns.
			if(OnConnect != null) {
				OnConnect();
			}
		}

		/// <summary>
		/// Waits until the link ends or the milliseconds pass.
		/// </summary>
		public void Join(int milliseconds) {
			if(_reader != null) {
				_reader.Join(milliseconds);
			}
		}

		public void Disconnect() {
			// Closing the client makes the reader's blocking read fail, and ReadLoop's finally
			// then calls this a second time.
			_connected = false;
			if(_client != null) {
				_client.Close();
			}
		}

		public bool IsXCMPConnected() {
			return _connected;
		}

		public void SendXcmpRadioStatusRequest(StatusCondition condition, object state) {
			SendXcmp(new XcmpRadioStatusRequest(condition), 0, state);
		}

		/// <summary>
		/// Address 0 asks the radio itself, any other the device with that XNL address.
		/// </summary>
		public void SendVerInfoRequest(VerInfoDeviceType type, ushort address, object state) {
			XcmpVersionInfoRequest request = new XcmpVersionInfoRequest();
			request.Type = type;
			SendXcmp(request, address, state);
		}

		/// <summary>
		/// Sent to the radio; address is the device the data session is with.
		/// </summary>
		public void SendXcmpDataRequest(DataTransferFunction function, DataProtocol protocol, byte sessionID, ushort address, object state) {
			XcmpDataRequest request = new XcmpDataRequest();
			request.Function = function;
			// A new XcmpDestinationAddress already has type 1 and size 2, so only the address is
			// set.
			request.DataDefinition = new XcmpDataDefinition();
			request.DataDefinition.DataProtocol = protocol;
			request.DataDefinition.Address = new XcmpDestinationAddress();
			request.DataDefinition.Address.Address = address;
			request.SessionID = sessionID;
			SendXcmp(request, 0, state);
		}

		public void SendXcmpDataBroadcast(DataSessionState sessionState, byte sessionID, GobFlashMessageType messageType, ushort destination, byte[] payload, object state) {
			if(payload == null) {
				throw new XcmpInvalidParameterException("No payload");
			}
			XcmpDataBroadcast broadcast = new XcmpDataBroadcast();
			broadcast.Destination.Address = destination;
			broadcast.DataPayload.SessionState = sessionState;
			broadcast.DataPayload.SessionID = sessionID;
			broadcast.DataPayload.MessageType = messageType;
			// PayloadLength follows the array's length, so it needs no separate setting.
			broadcast.DataPayload.Payload = payload;
			SendXcmp(broadcast, 0, state);
		}

		void SendXcmp(XcmpMessage message, ushort destination, object state) {
			if(!_connected) {
				throw new UnknownErrorException("Not connected");
			}
			// The whole buffer becomes the XNL payload, so Length must equal what Write fills.
			byte[] payload = new byte[message.Length];
			message.Write(payload, 0);
			lock(_states) {
				// A second request with the same opcode before the first reply replaces the stored
				// state.
				_states[message.XcmpOpcode] = state;
			}
			try {
				lock(_sendLock) {
					// Destination 0 stands for the master. The ID is incremented inside the lock,
					// so concurrent callers get distinct IDs; Send takes the same lock again,
					// which Monitor allows.
					Send(DataMessage, XcmpProtocol, destination == 0 ? _master : destination, ++_transactionId, payload);
				}
			} catch(Exception e) {
				throw new UnknownErrorException(e);
			}
		}

		void Send(ushort opcode, byte protocolId, ushort destination, ushort transactionId, byte[] payload) {
			XnlMessage message = new XnlMessage();
			message.Opcode = opcode;
			message.ProtocolId = protocolId;
			message.Destination = destination;
			message.Source = _address;
			message.TransactionId = transactionId;
			message.Payload = payload;
			// The prefix counts the 12-byte header plus the payload, but not itself. For example,
			// a 9-byte payload gives the prefix bytes 0x00 0x15 (21) and a 23-byte frame.
			byte[] frame = new byte[14 + payload.Length];
			frame[0] = (byte)((12 + payload.Length) >> 8);
			frame[1] = (byte)(12 + payload.Length);
			Util.Write(message, frame, 2, ByteOrder.BIG_ENDIAN, false);
			// This keeps ReadLoop's acknowledgements and callers' sends from interleaving bytes on
			// the stream.
			lock(_sendLock) {
				_stream.Write(frame, 0, frame.Length);
			}
		}

		XnlMessage Expect(ushort opcode) {
			XnlMessage message;
			// The loop ends only when the opcode arrives or a read throws.
			do {
				message = Receive();
			} while(message.Opcode != opcode);
			return message;
		}

		XnlMessage Receive() {
			byte[] length = ReadBytes(2);
			XnlMessage message = new XnlMessage();
			// Util.Read fills the header, and setting PayloadLength sizes the payload before its
			// bytes are read into it.
			Util.Read(message, ReadBytes(length[0] << 8 | length[1]), 0, ByteOrder.BIG_ENDIAN, false);
			return message;
		}

		byte[] ReadBytes(int count) {
			byte[] data = new byte[count];
			for(int read = 0; read < count; ) {
				// A read can return fewer bytes than asked, so this loops; 0 means the radio
				// closed the connection.
				int n = _stream.Read(data, read, count - read);
				if(n <= 0) {
					throw new IOException("The radio closed the link");
				}
				read += n;
			}
			return data;
		}

		/// <summary>
		/// Runs until the link closes (or a handler fails); then the link is down.
		/// </summary>
		void ReadLoop() {
			try {
				while(_connected) {
					XnlMessage message = Receive();
					if(message.Opcode == DeviceSysMapBroadcast) {
						// The payload holds a 2-byte big-endian count, then 4 bytes per device.
						// For example, a count of 2 reads the devices at offsets 2 and 6.
						SysmapDevice[] devices = new SysmapDevice[message.Payload[0] << 8 | message.Payload[1]];
						for(int i = 0; i < devices.Length; i++) {
							devices[i] = new SysmapDevice();
							Util.Read(devices[i], message.Payload, 2 + 4 * i, ByteOrder.BIG_ENDIAN, false);
						}
						if(OnSysMapBroadcast != null) {
							OnSysMapBroadcast(devices);
						}
					} else if(message.Opcode == DataMessage) {
						// The acknowledgement echoes the sender's protocol and transaction ID and
						// goes out before the handlers run. It is sent on this thread, so it
						// contends with callers for _sendLock.
						Send(DataMessageAck, message.ProtocolId, message.Source, message.TransactionId, new byte[0]);
						Received(message);
					}
				}
			} catch(Exception) {
			} finally {
				// However the loop ended, the link is marked down and the socket is closed.
				Disconnect();
			}
		}

		/// <summary>
		/// Decodes the XCMP payload by opcode and raises it with the state of the request it
		/// answers (replies have the request's opcode with 0x8000 set).
		/// </summary>
		void Received(XnlMessage xnlMessage) {
			byte[] payload = xnlMessage.Payload;
			// The first two bytes are the XCMP opcode in little-endian order.
			ushort opcode = (ushort)(payload[0] | payload[1] << 8);
			XcmpMessage message;
			switch(opcode) {
				case 0x800E: message = new XcmpRadioStatusReply(); break;
				case 0x800F: message = new XcmpVersionInfoReply(); break;
				case 0xB400: message = new XcmpDevInitStatus(); break;
				case 0x8428: message = new XcmpDevMgmtReply(); break;
				case 0x840A: message = new XcmpShutDownReply(); break;
				case 0xB40A: message = new XcmpShutDownBroadcast(); break;
				case 0x8450: message = new XcmpDataReply(); break;
				case 0xB450: message = new XcmpDataBroadcast(); break;
				// Other opcodes are acknowledged but raise no event.
				default: return;
			}
			message.Read(payload);
			message.XnlMessage = xnlMessage;
			object state = null;
			// Only replies, whose top nibble is 8, take stored state; broadcasts such as 0xB400 or
			// 0xB450 get null. For example, 0x8450 looks up 0x0450, the data request.
			if((opcode & 0xF000) == 0x8000) {
				lock(_states) {
					ushort request = (ushort)(opcode & 0x7FFF);
					if(_states.TryGetValue(request, out state)) {
						_states.Remove(request);
					}
				}
			}
			// This is raised on the reader thread, so a handler that throws ends the link.
			if(OnMessageReceived != null) {
				OnMessageReceived(message, state);
			}
		}
	}
} // Garlevik.Xcmp
