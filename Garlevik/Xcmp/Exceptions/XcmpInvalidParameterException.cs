/*
 * Signals an invalid parameter. Both constructors pass error code -199 to XcmpException, one with
 * a message and one without.
 */
using System;

namespace Garlevik.Xcmp.Exceptions {

        public class XcmpInvalidParameterException : XcmpException {

                public XcmpInvalidParameterException() : base(null, -199) {

                }

                public XcmpInvalidParameterException(String message) : base(message, -199)
                {
                }

                
        }
}
