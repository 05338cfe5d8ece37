using System;
using System.Net;
using System.Net.Sockets;
using Garlevik.Ddms.Messages;
using TimerCallback = System.Threading.TimerCallback;

namespace Garlevik.Ddms
{
    public class DdmsClient : TcpClient
    // This is the main class in this interface
    // all core funcionalities are collected here
    {
        #region Prperties

        #region Members
        private byte[] buffer;
        private AsyncCallback originalAsyncCallBack;
        private int bufferOffset;
        #endregion
        #region Get Set
        public bool Connected
        {
            get
            {
                try
                {
                    return base.Connected;
                }
                catch (Exception)
                {
                    //SOMETIMES HAPPENS THAT THIS PROPERTY IS CALLED WITHOUT EXISTING INSTANCE...
                    return false;
                }

            }
        }

        #endregion
        #region Events

        public event ReceiveMessageDelegate OnMessageReceived;

        public event ErrorDelegate OnError;

        #endregion

        #endregion

        #region Connection Methods
         
        public new void Connect(IPEndPoint remoteEP)
        {
            base.Connect(remoteEP);
            OnConnectionStateChanged();
        }

        public new void Connect(IPAddress address, int port)
        {
            base.Connect(address, port);
            OnConnectionStateChanged();
        }

        public new void Connect(IPAddress[] ipAddresses, int port)
        {
            base.Connect(ipAddresses, port);
            OnConnectionStateChanged();
        }
         
        public new void Connect(string hostname, int port)
        {
            base.Connect(hostname, port);
            OnConnectionStateChanged();
        }
        //Begin Connect needs to be handled differently
        //the problem ist, that there is no metohd for receiving the message. since, there is only the connected socket
        //this socket needs to store the stream and provide for async message retrieval
        //furthermore using this method would undoubltedly cause problems, since beginRead isn't thread safe
         
        public new IAsyncResult BeginConnect(IPAddress address, int port, AsyncCallback requestCallback, object state)
        {
            originalAsyncCallBack = requestCallback;
            return base.BeginConnect(address, port, OnConnectHandler, state);
        }
         
        public new IAsyncResult BeginConnect(IPAddress[] addresses, int port, AsyncCallback requestCallback, object state)
        {
            originalAsyncCallBack = requestCallback;
            return base.BeginConnect(addresses, port, OnConnectHandler, state);
        }
         
        public new IAsyncResult BeginConnect(string host, int port, AsyncCallback requestCallback, object state)
        {
            originalAsyncCallBack = requestCallback;
            return base.BeginConnect(host, port, OnConnectHandler, state);
        }

        #endregion
        #region Methods

        public void Send(DdmsMessage m) 
        //Since TCP is reliable, send over TCP...
        //That's not always true...
        //This still causes errors sometimes when its called after the socket has been closed
        {
            try
            {
                if (!Connected)
                {
                    throw new InvalidOperationException("Unable to sent the message: Not connected yet.");
                }
                int length = m.Length + 2;
                GetStream().Write(m.ToByteArray(), 0, length);

            }
            catch (Exception ex)
            {

                if (OnError != null) 
                    OnError(ex);
            }
        }

        public void Disconnect()
        {
            //Otherwise a NullReferenceException is thrown, if the client is already closed
            if (this != null)
            {
                if (this.Client != null && Client.Connected)
                {
                    this.Client.Disconnect(false);
                }
                this.Close();
            }
        }

        private static int CalculateDDMSMessageSize(byte[] buffer, int offset = 0)
        {
            byte[] messageSizeSource = new byte[4];
            Array.Copy(buffer, offset, messageSizeSource, 0, 2);
            // The length is sent big-endian, as DdmsMessage writes and reads it.
            Array.Reverse(messageSizeSource, 0, 2);
            return BitConverter.ToUInt16(messageSizeSource, 0) + 2;
        }

        #endregion 
        #region Callbacks

        private void OnConnectHandler(IAsyncResult ar)
        {
            Func<int> c = this.OnConnectionStateChanged;
            // The caller's callback gets the connect's own result, so it can call EndConnect on it.
            c.BeginInvoke(delegate { if (originalAsyncCallBack != null) originalAsyncCallBack(ar); }, null);
        }

        private int OnConnectionStateChanged()
        {
            if (Connected)
            {
                buffer = new byte[ReceiveBufferSize];
                GetStream().BeginRead(buffer, bufferOffset, buffer.Length, ReadCallback, buffer);
                return 0;
            }
            return 0;
        }

        private void ReadCallback(IAsyncResult result)
        {
            try
            {
                //this method should always invoke when data is read!
                if (!Connected)
                {
                    return; 
                }
            
                //get the amount of read bytes; none means the server closed the connection
                int received = GetStream().EndRead(result);
                if (received == 0)
                {
                    return;
                }
                int read = bufferOffset + received;
                int offset = 0;
                int bufferRemaining = read - offset;

                //was a complete message in this data?
                while (bufferRemaining > 2 && bufferRemaining >= CalculateDDMSMessageSize(buffer, offset))
                {
                    //calculate the messages size(+2 because length doesn't count its-self)
                    int messageSize = CalculateDDMSMessageSize(buffer, offset);
                    //copy the message only
                    byte[] msgBuffer = new byte[messageSize];
                    Buffer.BlockCopy(buffer, offset, msgBuffer, 0, messageSize);
                    //create the ddms message
                    //raise the event for the messages received
                    DdmsMessage message = DdmsMessage.ReadFromByteArray(msgBuffer);
                    if (OnMessageReceived != null) OnMessageReceived(message);
                    offset += messageSize;
                    bufferRemaining = read - offset;

                }
                //otherwise move the remaining data to the beginning of the buffer
                Buffer.BlockCopy(buffer, offset, buffer, 0, bufferRemaining);
                bufferOffset = bufferRemaining < 0 ? 0 : bufferRemaining;



                bufferOffset = bufferRemaining;
                //make room for a pending message that is larger than the current buffer
                if (bufferRemaining > 2)
                {
                    int pendingSize = CalculateDDMSMessageSize(buffer, 0);
                    if (pendingSize >= buffer.Length)
                    {
                        byte[] larger = new byte[pendingSize + 1];
                        Buffer.BlockCopy(buffer, 0, larger, 0, bufferRemaining);
                        buffer = larger;
                    }
                }
                GetStream().BeginRead(buffer, bufferOffset, buffer.Length - bufferOffset - 1, ReadCallback, buffer);
            }
            catch (Exception ex)
            {
                if (OnError != null)
                    OnError(ex);
            }
        }
         
        #endregion   

    }
    // define how a the status update function looks like...
    public delegate void ReceiveMessageDelegate(DdmsMessage message);
    public delegate void ErrorDelegate(object obj);
}
