/*
 * Wraps one Tmp transport and exposes sends that report success as a bool instead of throwing.
 * Connect must come first: it replaces any earlier Tmp and subscribes to its incoming messages.
 * For an individual send with a callback, the returned sequence number becomes the key under which
 * the callback and tag wait in waitingAck. Incoming messages go to OnMessageReceived when it has a
 * handler. Only when it has none are acknowledgments matched by sequence number, their callback
 * run and the entry dropped.
 */
using System;
using System.Collections.Generic;

namespace Garlevik.Tmp.Controller
{
    public class TmpController
    {
        #region Events
        public event OnMessageArrived OnMessageReceived;

        #endregion

        #region Fields
        /// <summary>
        /// Null before Connect and after Disconnect.
        /// </summary>
        private Tmp _tmp = null;
        /// <summary>
        /// Values are object[] { callback, tag }; because sequence numbers wrap at 127, a newer
        /// message replaces a key still waiting.
        /// </summary>
        Dictionary<byte, object> waitingAck = new Dictionary<byte, object>();
        /// <summary>
        /// Only SendIndividualMessage checks this flag. SendGroupMessage relies on the call on a
        /// null _tmp throwing, which makes it return false.
        /// </summary>
        private bool _connected = false;
        #endregion

        #region Methods
        /// <summary>
        /// Send a Group Message
        /// </summary>
        public bool SendGroupMessage(int groupID, byte caiGroupNetworkID, string msg)
        {
            bool result = false;

            try
            {
                // Group sends never request an acknowledgment, so nothing is tracked in
                // waitingAck.
                _tmp.Send(groupID, caiGroupNetworkID, msg);
                result = true;
            }
            catch (Exception)
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Send a Individual Message
        /// </summary>
        public bool SendIndividualMessage(int caiID, byte caiNetworkID, string msg, OnMessageAck callback, object tag)
        {
            bool result = false;

            try
            {
                // When not connected, nothing is sent and the result stays false.
                if (_connected)
                {
                    bool bAck = false;
                    // An acknowledgment is requested only when there is a callback to notify.
                    if (callback != null)
                    {
                        bAck = true;
                    }

                    // This sequence number is later compared with the SequenceNumber of incoming
                    // acknowledgments.
                    byte seq = this._tmp.Send(caiID, msg, bAck);

                    if (bAck)
                    {
                        // A sequence number still waiting from an earlier, unacknowledged message
                        // is taken over by this one.
                        waitingAck[seq] = new object[] { callback, tag };
                    }

                    result = true;
                }
            }
            catch (Exception)
            {
            }

            return result;
        }

        /// <summary>
        /// Disconnects from the Server
        /// </summary>
        public void Disconnect()
        {
            // With no connection _tmp is null, and the exception from the call is swallowed, so
            // Connect can call this unconditionally. _connected is cleared first so it is false
            // even then; waitingAck is left as it is.
            try
            {
                _connected = false;
                _tmp.Disconnect();
                _tmp = null;
            }
            catch (Exception)
            {
            }
        }

        public void ClearWaitingAckList()
        {
            waitingAck.Clear();
        }

        /// <summary>
        /// Connects to the specified Server
        /// </summary>
        public void Connect(string ip, int port, byte caiNetworkID, byte caiGroupNetworkID)
        {
            // The range check comes before Disconnect. For example, port 70000 throws and leaves
            // any current connection open.
            if (port >= 0 && port <= 65535)
            {
                Disconnect();

                _tmp = new Tmp(caiNetworkID, caiGroupNetworkID);

                //Registers the Event Handler for messages coming from the server
                _tmp.OnMessageReceived += new MessageReceivedDelegate(this.TmpOnMessageReceived);

                // A null ip selects Tmp's port-only Connect; otherwise the address is passed with
                // establishConn false.
                if (null == ip)
                    _tmp.Connect(port);
                else
                    _tmp.Connect(ip, port, false);

                // Reached only if Tmp.Connect returned without throwing.
                _connected = true;
            }
            else
                throw new PortOutOfRangeException();
        }
        #endregion

        #region Event Handlers
        private void TmpOnMessageReceived(Message message)
        {
            try
            {
                // Message coming from the Server
                if (OnMessageReceived != null)
                    OnMessageReceived(message);
                else
                {
                    // It's a ACK coming from the Server
                    if (message.PduType == PduTypeEnum.Acknowledgment)
                    {
                        int id;
                        byte win;
                        Util.GetNetwordIDAndGarlevikID(message.FromIPAddress, out win, out id);

                        object o;
                        // Sequence numbers with no waiting entry, or whose entry was already
                        // removed, are ignored.
                        if (waitingAck.TryGetValue(message.SequenceNumber, out o))
                        {
                            object[] lst = (object[])o;

                            if (lst[0] != null)
                            {
                                ((OnMessageAck)lst[0])(lst[1]);
                                // The entry is removed only after the callback returns. If the
                                // callback throws, the entry stays and the exception propagates.
                                waitingAck.Remove(message.SequenceNumber);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion
    }
}
