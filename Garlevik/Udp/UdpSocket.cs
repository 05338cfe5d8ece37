/*
 * Wraps a UdpClient that binds a local address, receives datagrams in a continuous asynchronous
 * loop and sends byte arrays to a connected peer or a given endpoint. Connect must run first. It
 * checks the arguments, stores the single callback, creates the client and starts the first
 * BeginReceive. ReceiveDataCallback then ends each receive, passes the data to the callback and
 * starts the next one. The client field is shared between the caller's thread and the receive
 * callback, which closes it and clears it on any socket failure; Disconnect relies on that path to
 * end the loop.
 */
namespace Garlevik.Udp
{
    using System;
    using System.Net;
    using System.Net.Sockets;
    using global::Udp.Exceptions;

    public class UdpSocket
    {
        /// <summary>
        /// Created by Connect and read by every other member, including the receive callback on a
        /// pool thread, which sets it to null after a socket failure.
        /// </summary>
        private UdpClient _udpSocket;
        /// <summary>
        /// Holds the local bind endpoint after Connect, but each EndReceive overwrites it with the
        /// sender's endpoint, so after the first datagram it names the last sender.
        /// </summary>
        private IPEndPoint _ipEndPoint;
        private AsyncCallback _asyncCallBack;
        private IAsyncResult _asyncResult;
        public event ReceiveDataDelegate OnResponseReceived;

        public bool IsConnected
        {
            get
            {
                return _udpSocket != null && _udpSocket.Client != null && _udpSocket.Client.Connected;
            }
        }

        public Socket Client
        {
            get
            {
                return _udpSocket != null ? _udpSocket.Client : null;
            }
        }

        /// <summary>
        /// Binds the port on every local address and starts receiving.
        /// </summary>
        public void Connect(int port, ReceiveDataDelegate callback)
        {
            Connect(IPAddress.Any.ToString(), port, false, callback);
        }

        public void Connect(string ip, int port, ReceiveDataDelegate callback)
        {
            Connect(ip, port, true, callback);
        }

        public void Connect(string ip, int port, bool establishConn, ReceiveDataDelegate callback)
        {
            try
            {
                // The port is only checked for being positive here; IPEndPoint itself rejects
                // values above 65535.
                if (callback == null || port <= 0)
                {
                    throw new UdpInvalidParameterException();
                }

                // Assignment replaces any handler added earlier with +=, so only this callback
                // receives datagrams.
                OnResponseReceived = callback;
                // With no address the client is left unbound and no receive is started, so the
                // callback is not called.
                if (ip == null)
                {
                    _udpSocket = new UdpClient();
                    return;
                }

                _ipEndPoint = new IPEndPoint(IPAddress.Parse(ip), port);
                // The endpoint is the local bind address; the socket is not connected to it, so
                // it can send to any peer and receive from all of them.
                _udpSocket = new UdpClient(_ipEndPoint);

                if (_asyncCallBack == null)
                {
                    _asyncCallBack = ReceiveDataCallback;
                }

                // Both branches start the same receive; establishConn only adds a check that
                // throws UdpNotConnectedException when the socket reports it is not bound.
                if (establishConn)
                {
                    if (_udpSocket.Client.IsBound)
                    {
                        _asyncResult = _udpSocket.BeginReceive(_asyncCallBack, null);
                    }
                    else
                    {
                        throw new UdpNotConnectedException();
                    }
                }
                else
                {
                    _asyncResult = _udpSocket.BeginReceive(_asyncCallBack, null);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Without an endpoint the datagram goes to the connected peer; Connect binds without
        /// connecting, so callers of this overload must connect the Client themselves.
        /// </summary>
        public bool SendData(byte[] data)
        {
            return SendData(data, null);
        }

        public bool SendData(byte[] data, IPEndPoint ipEndPoint)
        {
            try
            {
                int sent = 0;
                // Null data sends nothing and returns false. A short send, for example Send
                // returning 300 for a 512-byte array, throws UdpSocketSendDataException instead of
                // returning false.
                if (data != null)
                {
                    if (ipEndPoint == null)
                    {
                        sent = _udpSocket.Send(data, data.Length);
                    }
                    else
                    {
                        sent = _udpSocket.Send(data, data.Length, ipEndPoint);
                    }

                    if (sent != data.Length)
                    {
                        throw new UdpSocketSendDataException();
                    }

                    return true;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return false;
        }

        public void Disconnect()
        {
            Disconnect(false);
        }

        public void Disconnect(bool force)
        {
            try
            {
                // The force clause only matters when Client is null. Close does not clear
                // _udpSocket; the pending receive's failure path does that.
                if ((_udpSocket != null && _udpSocket.Client != null) || (_udpSocket != null && force))
                {
                    _udpSocket.Close();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// A socket failure, including EndReceive after Close, closes and nulls the socket, which
        /// ends the receive loop and makes IsConnected false.
        /// </summary>
        private void ReceiveDataCallback(IAsyncResult ar)
        {
            try
            {
                System.Threading.Thread.Sleep(10);
                if (_udpSocket != null && _udpSocket.Client != null)
                {
                    byte[] data = _udpSocket.EndReceive(ar, ref _ipEndPoint);
                    if (OnResponseReceived != null)
                    {
                        // A datagram the handler cannot take must not end the receive loop.
                        try
                        {
                            OnResponseReceived(data, _ipEndPoint);
                        }
                        catch (Exception)
                        {
                        }
                    }

                    // The next receive starts only after the handler returns, so datagrams are
                    // delivered one at a time in the order they are read.
                    _udpSocket.BeginReceive(ReceiveDataCallback, null);
                }
            }
            catch (Exception)
            {
                if (_udpSocket != null)
                {
                    _udpSocket.Close();
                }
                _udpSocket = null;
            }
        }

        /// <summary>
        /// Receives the datagram payload and the endpoint it came from.
        /// </summary>
        public delegate void ReceiveDataDelegate(byte[] data, IPEndPoint ipEndPoint);
    }
}
