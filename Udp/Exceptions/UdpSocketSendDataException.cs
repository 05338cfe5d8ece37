/*
 * Exception that UdpSocket.SendData throws when Send reports fewer bytes than the array holds. Its
 * constructors only forward a message, an inner exception or serialized data to Exception.
 */
namespace Udp.Exceptions
{
    using System;
    using System.Runtime.Serialization;

    [Serializable]
    public class UdpSocketSendDataException : Exception
    {
        public UdpSocketSendDataException()
        {
        }

        public UdpSocketSendDataException(string message) : base(message)
        {
        }

        public UdpSocketSendDataException(string message, Exception inner)
            : base(message, inner)
        {
        }

        protected UdpSocketSendDataException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
