/*
 * Sends text PDUs over a UdpSocket and raises parsed incoming ones. Send methods turn a network ID
 * and a radio or group ID into an address through Util.GetIPAddress. Each send stamps the next
 * value from a wrapping counter and returns the sequence number. Connect creates the socket and
 * registers ProcessMessage as its receive callback, so Send, SendAck and Disconnect need a prior
 * Connect. Received bytes become a Message tagged with the sender's address and port.
 */
using System.Net;
using System.Text;
using Garlevik.Udp;

namespace Garlevik.Tmp
{
    public class Tmp : ITmp
    {
        #region Events

        public event MessageReceivedDelegate OnMessageReceived;

        #endregion

        #region Constants

        private const int MAX_SEQ_NUM = 127;

        #endregion

        #region Fields

        /// <summary>
        /// Used both for the socket's Connect and as the destination port of every Send.
        /// </summary>
        private int _port = -1;
        private UdpSocket _udp = null;
        /// <summary>
        /// These initial values are always overwritten, because the constructor assigns both.
        /// </summary>
        private byte _caiNetworkID = 0x0C;
        private byte _caiGroupNetworkID = 0xE1;
        /// <summary>
        /// Last number issued, so the first Send uses 1.
        /// </summary>
        private byte _seqNum = 0;

        #endregion

        #region Constructor

        public Tmp(byte caiNetworkID, byte caiGroupNetworkID)
        {
            _caiNetworkID = caiNetworkID;
            _caiGroupNetworkID = caiGroupNetworkID;
        }
        #endregion

        #region ITmp Members
        public byte Send(int radioID, string text, bool requestAck)
        {
            // Radios use this instance's network ID; group sends use the caller's ID and never ask
            // for an acknowledgment.
            return Send(Util.GetIPAddress(_caiNetworkID, radioID), text, requestAck);
        }

        public byte Send(int groupID, byte caiGroupNetworkID, string text)
        {
            return Send(Util.GetIPAddress(caiGroupNetworkID, groupID), text, false);
        }

        public byte Send(IPAddress address, string text, bool requestAck)
        {
            // The PDU type is set before SequenceNumber because the sequence number setter reads
            // PduType to decide whether to mark the text encoding.
            Message message = new Message(PduTypeEnum.Message, false);
            UnicodeEncoding encoding = new UnicodeEncoding(false, false);

            message.SequenceNumber = NextSeqNumber();
            message.Payload = encoding.GetBytes(text);
            message.RequestAck = requestAck;

            this._udp.SendData(message.ToByteArray(), new IPEndPoint(address, _port));

            // Read back from the message; for counter values 0–127 this equals what NextSeqNumber
            // returned.
            return message.SequenceNumber;
        }

        public void Connect(string localIPAddress, int port)
        {
            this.Connect(localIPAddress, port, false);
        }

        public void Connect(string localIPAddress, int port, bool establishConn)
        {
            this._port = port;

            this._udp = new UdpSocket();
            this._udp.Connect(localIPAddress, _port, establishConn, new UdpSocket.ReceiveDataDelegate(this.ProcessMessage));
        }

        public void Connect(int port)
        {
            this._port = port;

            this._udp = new UdpSocket();
            this._udp.Connect(_port, new UdpSocket.ReceiveDataDelegate(this.ProcessMessage));
        }

        public void Disconnect()
        {
            this._udp.Disconnect();
            this._udp = null;
        }

        public void SendAck(Message message)
        {
            Message msg = new Message(PduTypeEnum.Acknowledgment, true);

            // The acknowledgment reuses the received sequence number and goes back to the sender's
            // address and port.
            msg.SequenceNumber = message.SequenceNumber;

            this._udp.SendData(msg.ToByteArray(), new IPEndPoint(message.FromIPAddress, message.FromPort));
        }
        #endregion

        #region Private Members
        private byte NextSeqNumber()
        {
            // Runs 1, 2, … 127, then 0, 1, … A message stamped 0 carries no extension bytes.
            if (this._seqNum < MAX_SEQ_NUM)
                this._seqNum++;
            else
                this._seqNum = 0;

            return this._seqNum;
        }

        private void ProcessMessage(byte[] data, IPEndPoint ipEndPoint)
        {
            Message message = Message.ReadFromByteArray(data);
            message.FromIPAddress = ipEndPoint.Address;
            message.FromPort = ipEndPoint.Port;

            // With no subscriber, the parsed message is dropped.
            if (OnMessageReceived != null)
                OnMessageReceived(message);
        }

        #endregion
    }
}
