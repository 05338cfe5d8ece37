/*
 * Transport contract: send text to a radio ID, an IP address or a group, getting back the sequence
 * number used. It also covers acknowledging a received message and connecting or disconnecting on
 * a local address and port.
 */
using System.Net;

namespace Garlevik.Tmp
{
    public interface ITmp
    {
        byte Send(int radioID, string text, bool requestAck);
        byte Send(IPAddress address, string text, bool requestAck);
        byte Send(int groupID, byte caiGroupNetworkID, string text);

        void SendAck(Message message);

        void Connect(string localIPAddress, int port);
        void Connect(string localIPAddress, int port, bool estabilishConn);
      void Disconnect();
    }
}
