// Stand-in for the radio network behind the radio (remote radios, talk groups and the network's
// DDMS presence server): each remote radio answers ARS queries and acknowledges text messages on
// its CAI address, the groups receive text messages on their group addresses, and the DDMS server
// reports every remote radio's presence. It prints what it receives and keeps those lines in Log.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace RadioStandIn
{
    public class RadioNetwork
    {
        // Text message frame: 2-byte little-endian length, first header, address size, address,
        // extension headers (each when the one before has bit 7 set), UTF-16LE payload.
        private const byte TMS_EXTENSION = 0x80;
        private const byte TMS_REQUEST_ACK = 0x40;
        private const byte TMS_ACK = 0x1F; // control flag and PDU type acknowledgment
        // ARS frame: 2-byte little-endian length (1), a header byte with the PDU type in its low bits.
        private const byte ARS_QUERY = 0x02;
        private const byte ARS_QUERY_RESPONSE = 0x03;
        private const byte DDMS_SUBSCRIBE_V2 = 0x14;
        private const byte DDMS_RELIABLE_NOTIFY = 0x04;

        private readonly Options _options;
        private readonly List<IDisposable> _sockets = new List<IDisposable>();
        private TcpListener _ddms;

        /// <summary>Every line printed, in order.</summary>
        public readonly ConcurrentQueue<string> Log = new ConcurrentQueue<string>();

        public RadioNetwork(Options options)
        {
            _options = options;
        }

        public void Start()
        {
            foreach (int id in _options.RemoteIds)
            {
                IPAddress cai = Address(_options.Network, id);
                Listen(new UdpClient(new IPEndPoint(cai, _options.TmsPort)), Tms);
                Listen(new UdpClient(new IPEndPoint(cai, _options.ArsPort)), Ars);
            }
            foreach (int g in _options.Groups)
            {
                IPAddress group = Address(_options.GroupNetwork, g);
                UdpClient udp = new UdpClient(new IPEndPoint(group, _options.TmsPort));
                udp.JoinMulticastGroup(group);
                Listen(udp, Tms);
            }
            if (_options.DdmsPort > 0)
            {
                _ddms = new TcpListener(IPAddress.Parse(_options.Address), _options.DdmsPort);
                _ddms.Start();
                Run(AcceptDdms);
            }
        }

        public void Stop()
        {
            if (_ddms != null)
                _ddms.Stop();
            lock (_sockets)
                foreach (IDisposable s in _sockets)
                    s.Dispose();
        }

        private static IPAddress Address(byte network, int id)
        {
            return new IPAddress(new[] { network, (byte)(id >> 16), (byte)(id >> 8), (byte)id });
        }

        private void Print(string line)
        {
            Console.WriteLine(line);
            Log.Enqueue(line);
        }

        private static void Run(ThreadStart loop)
        {
            new Thread(() => { try { loop(); } catch (Exception) { } }) { IsBackground = true }.Start();
        }

        private void Listen(UdpClient udp, Action<UdpClient, byte[], IPEndPoint> handle)
        {
            lock (_sockets)
                _sockets.Add(udp);
            Run(() =>
            {
                while (true)
                {
                    IPEndPoint from = null;
                    byte[] data = udp.Receive(ref from);
                    handle(udp, data, from);
                }
            });
        }

        private void Tms(UdpClient udp, byte[] data, IPEndPoint from)
        {
            int i = 2;
            byte first = data[i++];
            i += 1 + data[i];
            byte second = 0, third = 0;
            if ((first & TMS_EXTENSION) != 0)
                second = data[i++];
            if ((second & TMS_EXTENSION) != 0)
                third = data[i++];
            int sequence = (third & 0x60) | (second & 0x1F);
            string text = Encoding.Unicode.GetString(data, i, data.Length - i);
            Print("TMS to " + udp.Client.LocalEndPoint + " from " + from + " #" + sequence + ": " + text);
            if ((first & TMS_REQUEST_ACK) == 0)
                return;

            byte ackSecond = (byte)(sequence & 0x1F), ackThird = (byte)(sequence & 0x60);
            if (ackThird != 0)
                ackSecond |= TMS_EXTENSION;
            List<byte> ack = new List<byte> { (byte)(ackSecond != 0 ? TMS_ACK | TMS_EXTENSION : TMS_ACK), 0 };
            if (ackSecond != 0)
                ack.Add(ackSecond);
            if (ackThird != 0)
                ack.Add(ackThird);
            ack.InsertRange(0, BitConverter.GetBytes((ushort)ack.Count));
            udp.Send(ack.ToArray(), ack.Count, from);
        }

        private void Ars(UdpClient udp, byte[] data, IPEndPoint from)
        {
            int type = data[2] & 0x0F;
            Print("ARS to " + udp.Client.LocalEndPoint + " from " + from + ": PDU type " + type);
            if (type == ARS_QUERY)
                udp.Send(new byte[] { 1, 0, ARS_QUERY_RESPONSE }, 3, from);
        }

        private void AcceptDdms()
        {
            while (true)
            {
                TcpClient client = _ddms.AcceptTcpClient();
                lock (_sockets)
                    _sockets.Add(client);
                Run(() => Ddms(client.GetStream()));
            }
        }

        /// <summary>
        /// Frames: 2-byte big-endian length not counting itself, message ID, dialog ID (2),
        /// TLVs (tag, 1-byte length, value).
        /// </summary>
        private void Ddms(NetworkStream stream)
        {
            while (true)
            {
                byte[] length = ReadExactly(stream, 2);
                byte[] message = ReadExactly(stream, length[0] << 8 | length[1]);
                Print("DDMS message 0x" + message[0].ToString("X2"));
                if (message[0] != DDMS_SUBSCRIBE_V2)
                    continue;
                foreach (int id in _options.RemoteIds)
                {
                    byte presence = (byte)(_options.AbsentIds.Contains(id) ? 2 : 1);
                    byte[] body = { DDMS_RELIABLE_NOTIFY, message[1], message[2],
                        0x0A, 3, (byte)(id >> 16), (byte)(id >> 8), (byte)id,
                        0x0E, 1, presence };
                    byte[] frame = new byte[] { (byte)(body.Length >> 8), (byte)body.Length }.Concat(body).ToArray();
                    stream.Write(frame, 0, frame.Length);
                }
            }
        }

        private static byte[] ReadExactly(NetworkStream stream, int count)
        {
            byte[] data = new byte[count];
            for (int read = 0; read < count; )
            {
                int n = stream.Read(data, read, count - read);
                if (n == 0)
                    throw new SocketException((int)SocketError.ConnectionReset);
                read += n;
            }
            return data;
        }
    }
}
