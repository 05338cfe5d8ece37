// Stand-in for a radio's XNL/XCMP control link and the option board behind it (devices, not
// rebuilt here), written from the team's design notes on that link (kept outside the project) and
// the client's callers: it authenticates the client with TEA, announces its devices, answers radio
// status, version info and the data session, with every value from Options. It serves one
// connection after another.
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace RadioStandIn
{
    public class XnlRadio
    {
        // XNL opcodes.
        const ushort MasterStatusBroadcast = 0x0002, DeviceAuthKeyRequest = 0x0004, DeviceAuthKeyReply = 0x0005,
            DeviceConnectionRequest = 0x0006, DeviceConnectionReply = 0x0007, DeviceSysMapBroadcast = 0x0009,
            DataMessage = 0x000B, DataMessageAck = 0x000C;
        // XNL addresses: the radio, its option board, and what a client gets before and after authentication.
        const ushort RadioAddress = 0x0010, GobAddress = 0x0020, TemporaryAddress = 0xFFFE, ClientAddress = 0x0030;
        // XCMP opcodes (little-endian on the wire) and field values, numbered as the client's enums.
        const ushort StatusRequest = 0x000E, VersionRequest = 0x000F, DevInitStatus = 0xB400,
            DataRequest = 0x0450, DataBroadcast = 0xB450;
        const byte Normal = 0x00, Failure = 0x01, RadioId = 0x02, SerialNumber = 0x03,
            RadioAppFirmware = 0x00, GobHardware = 0x01, GobApp = 0x02, Connection = 0x01, DataEnd = 0x02,
            Identification = 0x01, StandbyMode = 0x01, BootReasonMessage = 0x08;

        readonly Options _options;
        readonly Random _random = new Random();
        TcpListener _listener;
        TcpClient _client;
        ushort _transactionId;
        byte _sessionId;

        public XnlRadio(Options options)
        {
            _options = options;
        }

        public void Start()
        {
            _listener = new TcpListener(IPAddress.Parse(_options.Address), _options.XnlPort);
            _listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            _listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            _listener.Stop();
            TcpClient client = _client;
            if (client != null)
            {
                client.Close();
            }
        }

        private void Serve()
        {
            while (true)
            {
                try
                {
                    _client = _listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return; // stopped
                }
                try
                {
                    Session(_client.GetStream());
                }
                catch (Exception e)
                {
                    Console.WriteLine("xnl: link ended: " + e.Message);
                }
                _client.Close();
            }
        }

        private void Session(NetworkStream stream)
        {
            byte[] challenge = new byte[8];
            Send(stream, MasterStatusBroadcast, 0, RadioAddress, 0, 0, new byte[0]);
            byte[] frame;
            while ((frame = Receive(stream)) != null)
            {
                ushort opcode = BigEndian(frame, 0), destination = BigEndian(frame, 4), source = BigEndian(frame, 6);
                byte[] payload = frame.Skip(12).ToArray();
                Console.WriteLine("xnl: received opcode 0x{0:X4} from 0x{1:X4} to 0x{2:X4}: {3}", opcode, source, destination, BitConverter.ToString(payload));
                switch (opcode)
                {
                    case DeviceAuthKeyRequest:
                        _random.NextBytes(challenge);
                        Send(stream, DeviceAuthKeyReply, 0, RadioAddress, source, 0, Bytes(TemporaryAddress >> 8, TemporaryAddress & 0xFF).Concat(challenge).ToArray());
                        break;
                    case DeviceConnectionRequest:
                        if (!payload.SequenceEqual(Tea(challenge)))
                        {
                            Console.WriteLine("xnl: wrong authentication answer, connection refused");
                            Send(stream, DeviceConnectionReply, 0, RadioAddress, source, 0, Bytes(0));
                            return;
                        }
                        Send(stream, DeviceConnectionReply, 0, RadioAddress, source, 0, Bytes(1, ClientAddress >> 8, ClientAddress & 0xFF));
                        byte[] devices = Bytes(0, 1, 0x01, 0x01, RadioAddress >> 8, RadioAddress & 0xFF);
                        if (_options.OptionBoard)
                        {
                            devices = devices.Concat(Bytes(0x07, 0x01, GobAddress >> 8, GobAddress & 0xFF)).ToArray();
                            devices[1] = 2;
                        }
                        Send(stream, DeviceSysMapBroadcast, 0, RadioAddress, ClientAddress, 0, devices);
                        // XCMP version 2 (4 bytes), init type status, device type, status (2 bytes, big-endian), one descriptor pair.
                        SendXcmp(stream, RadioAddress, DevInitStatus, Bytes(2, 0, 0, 0, 0x00, 0x00, 0, 0, 2, StandbyMode, _options.StandbyMode));
                        break;
                    case DataMessage:
                        Send(stream, DataMessageAck, frame[2], destination, source, BigEndian(frame, 8), new byte[0]);
                        Xcmp(stream, destination, payload);
                        break;
                }
            }
        }

        private void Xcmp(NetworkStream stream, ushort destination, byte[] x)
        {
            bool toGob = _options.OptionBoard && destination == GobAddress;
            switch ((ushort)(x[0] | x[1] << 8))
            {
                case StatusRequest: // condition
                    byte[] value = x[2] == RadioId ? Bytes(_options.RadioId >> 24, _options.RadioId >> 16, _options.RadioId >> 8, _options.RadioId)
                        : x[2] == SerialNumber ? Encoding.ASCII.GetBytes(_options.Serial) : null;
                    SendXcmp(stream, RadioAddress, StatusRequest | 0x8000, Bytes(value == null ? Failure : Normal, x[2]).Concat(value ?? new byte[0]).ToArray());
                    break;
                case VersionRequest: // version type
                    string version = destination == RadioAddress && x[2] == RadioAppFirmware ? _options.Firmware
                        : toGob && x[2] == GobHardware ? _options.GobHardware
                        : toGob && x[2] == GobApp ? _options.GobFirmware : null;
                    SendXcmp(stream, toGob ? GobAddress : RadioAddress, VersionRequest | 0x8000, Bytes(version == null ? Failure : Normal).Concat(Encoding.ASCII.GetBytes(version ?? "")).ToArray());
                    break;
                case DataRequest: // function, protocol, address type, address size, address (2, little-endian), session ID
                    bool open = x[2] == Connection && _options.OptionBoard && (x[6] | x[7] << 8) == GobAddress;
                    byte session = open ? ++_sessionId : x[8];
                    SendXcmp(stream, RadioAddress, DataRequest | 0x8000, Bytes(open || x[2] == DataEnd ? Normal : Failure, x[2], session));
                    break;
                case DataBroadcast: // address type, size, address (2, little-endian), session state, session ID, message type, length (2, little-endian), payload
                    if ((x[4] | x[5] << 8) == GobAddress && x[7] == _sessionId && x[8] == Identification)
                    {
                        SendXcmp(stream, GobAddress, DataBroadcast, Bytes(1, 2, ClientAddress & 0xFF, ClientAddress >> 8,
                            x[6], _sessionId, Identification, 2, 0, BootReasonMessage, _options.BootReason));
                    }
                    break;
            }
        }

        private void SendXcmp(NetworkStream stream, ushort source, int opcode, byte[] fields)
        {
            Send(stream, DataMessage, 1, source, ClientAddress, ++_transactionId, Bytes(opcode & 0xFF, opcode >> 8).Concat(fields).ToArray());
        }

        /// <summary>
        /// One frame: 2-byte length, then opcode, protocol, flags, destination, source, transaction
        /// ID and payload length, all big-endian, then the payload.
        /// </summary>
        private static void Send(NetworkStream stream, ushort opcode, byte protocol, ushort source, ushort destination, ushort transactionId, byte[] payload)
        {
            int length = 12 + payload.Length;
            byte[] frame = Bytes(length >> 8, length, opcode >> 8, opcode, protocol, 0, destination >> 8, destination,
                source >> 8, source, transactionId >> 8, transactionId, payload.Length >> 8, payload.Length).Concat(payload).ToArray();
            stream.Write(frame, 0, frame.Length);
        }

        /// <summary>
        /// The next frame without its length, or null when the client has closed the link.
        /// </summary>
        private static byte[] Receive(NetworkStream stream)
        {
            byte[] length = ReadBytes(stream, 2);
            return length == null ? null : ReadBytes(stream, length[0] << 8 | length[1]);
        }

        private static byte[] ReadBytes(NetworkStream stream, int count)
        {
            byte[] data = new byte[count];
            for (int read = 0, n; read < count; read += n)
            {
                if ((n = stream.Read(data, read, count - read)) <= 0)
                {
                    return null;
                }
            }
            return data;
        }

        /// <summary>
        /// TEA, 32 rounds, over the challenge as two big-endian words, with the key and delta given.
        /// </summary>
        private byte[] Tea(byte[] block)
        {
            uint[] key = _options.AuthKey.Split((char[])null, StringSplitOptions.RemoveEmptyEntries).Select(w => Convert.ToUInt32(w, 16)).ToArray();
            uint delta = Convert.ToUInt32(_options.Delta, 16), sum = 0;
            uint v0 = (uint)BigEndian(block, 0) << 16 | BigEndian(block, 2), v1 = (uint)BigEndian(block, 4) << 16 | BigEndian(block, 6);
            for (int i = 0; i < 32; i++)
            {
                sum += delta;
                v0 += ((v1 << 4) + key[0]) ^ (v1 + sum) ^ ((v1 >> 5) + key[1]);
                v1 += ((v0 << 4) + key[2]) ^ (v0 + sum) ^ ((v0 >> 5) + key[3]);
            }
            return Bytes((int)(v0 >> 24), (int)(v0 >> 16), (int)(v0 >> 8), (int)v0, (int)(v1 >> 24), (int)(v1 >> 16), (int)(v1 >> 8), (int)v1);
        }

        private static ushort BigEndian(byte[] data, int index)
        {
            return (ushort)(data[index] << 8 | data[index + 1]);
        }

        private static byte[] Bytes(params int[] values)
        {
            return values.Select(v => (byte)v).ToArray();
        }
    }
}
