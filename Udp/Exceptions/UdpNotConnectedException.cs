/*
 * Exception that UdpSocket.Connect throws when establishConn is set but the new socket is not
 * bound. Its constructors only forward a message, an inner exception or serialized data to
 * Exception.
 */
namespace Udp.Exceptions
{
    using System;
    using System.Runtime.Serialization;

    [Serializable]
    public class UdpNotConnectedException : Exception
    {
        public UdpNotConnectedException()
        {
        }

        public UdpNotConnectedException(string message) : base(message)
        {
        }

        public UdpNotConnectedException(string message, Exception inner)
            : base(message, inner)
        {
        }

        protected UdpNotConnectedException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
