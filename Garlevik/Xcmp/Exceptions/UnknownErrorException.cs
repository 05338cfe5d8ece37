/*
 * Exception for failures that fit no more specific case. Every constructor passes error code -200
 * to XcmpException, with an optional message or inner exception.
 */
using System;

namespace Garlevik.Xcmp.Exceptions {

        public class UnknownErrorException : XcmpException {

                public UnknownErrorException() : base(null, -200) {

                }

                public UnknownErrorException(String message) : base(message, -200)
                {
                }

                public UnknownErrorException(Exception innerException) :
                    base(null, -200, innerException)
                {
                }

        }
}
