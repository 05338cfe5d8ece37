using System;
using System.Net;
using Garlevik.Udp;

namespace Garlevik.Ars.Controller
{
    /// <summary>
    /// Queries radios for their ARS registration over one UDP socket bound by Connect; answers
    /// arrive through OnMessageReceived with the radio's address, and failures through OnError.
    /// </summary>
    public class ArsController
    {
        public event ReceiveMessageDelegate OnMessageReceived;
        public event ErrorDelegate OnError;

        private UdpSocket _udp = null;
        private int _port;

        /// <summary>
        /// Binds ip:port; a failure is reported through OnError.
        /// </summary>
        public void Connect(string ip, int port)
        {
            Disconnect();
            _port = port;
            try
            {
                _udp = new UdpSocket();
                _udp.Connect(ip, port, false, new UdpSocket.ReceiveDataDelegate(this.ProcessMessage));
            }
            catch (Exception ex)
            {
                _udp = null;
                Error(ex);
            }
        }

        public void Disconnect()
        {
            if (_udp != null)
            {
                _udp.Disconnect();
                _udp = null;
            }
        }

        /// <summary>
        /// Sends a query to the radio's CAI address at the port given to Connect.
        /// </summary>
        public void SendQuery(int radioId, byte caiNet)
        {
            Send(ArsPduTypeEnum.Query, new IPEndPoint(Util.GetIPAddress(caiNet, radioId), _port));
        }

        public void SendAck(IPEndPoint endPoint)
        {
            Send(ArsPduTypeEnum.Ack, endPoint);
        }

        private void Send(ArsPduTypeEnum type, IPEndPoint endPoint)
        {
            try
            {
                _udp.SendData(new ArsMessage(type).ToByteArray(), endPoint);
            }
            catch (Exception ex)
            {
                Error(ex);
            }
        }

        private void Error(object obj)
        {
            if (OnError != null)
                OnError(obj);
        }

        private void ProcessMessage(byte[] data, IPEndPoint ipEndPoint)
        {
            if (OnMessageReceived != null)
                OnMessageReceived(ArsMessage.ReadFromByteArray(data), ipEndPoint);
        }
    }

    public delegate void ReceiveMessageDelegate(ArsMessage message, IPEndPoint from);
    public delegate void ErrorDelegate(object obj);
}
