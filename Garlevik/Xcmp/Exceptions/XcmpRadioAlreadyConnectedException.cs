/*
 * Signals that a radio is already connected. Both constructors pass error code -198 to
 * XcmpException, with or without a message.
 */
using System;

namespace Garlevik.Xcmp.Exceptions {

        public class XcmpRadioAlreadyConnectedException : XcmpException {

                public XcmpRadioAlreadyConnectedException() : base(null, -198) {

                }

                public XcmpRadioAlreadyConnectedException(String message)
                    : base(message, -198)
                {
                }


        }
}
