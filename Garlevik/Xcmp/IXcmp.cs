using Garlevik.Xcmp.Messages;

namespace Garlevik.Xcmp {
	/// <summary>
	/// What a handler needs of the XCMP link while a data session runs.
	/// </summary>
	public interface IXcmp {

		void SendXcmpDataBroadcast(DataSessionState sessionState, byte sessionID, GobFlashMessageType messageType, ushort destination, byte[] payload, object state);

		bool IsXCMPConnected();

		void Disconnect();
	}
} // Garlevik.Xcmp
