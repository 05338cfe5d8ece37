/*
 * Exception that UdpSocket.Connect throws when the callback is null or the port is zero or
 * negative. Its constructors only pass a message, an inner exception or serialized data to
 * Exception.
 */
namespace Udp.Exceptions
{
    using System;
    using System.Runtime.Serialization;

    [Serializable]
    public class UdpInvalidParameterException : Exception
    {
        public UdpInvalidParameterException()
        {
        }

        public UdpInvalidParameterException(string message) : base(message)
        {
        }

        public UdpInvalidParameterException(string message, Exception inner)
            : base(message, inner)
        {
        }

        protected UdpInvalidParameterException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
