/*
 * Callback signatures for retry counts, RadioInfo replies and errors, plus a byte-backed
 * local/remote store enum.
 */
using Garlevik;

namespace ConfigAdvisorWinForms
{
	public delegate void NewTryDelegate(uint i);
	public delegate void ResponseLrrpDelegate(RadioInfo ri);
	public delegate void ErrorLrrpDelegate();
	public delegate void ErrorLrrpGPSDelegate();

	public enum StoreType : byte { LOCAL = 0x00, REMOTE = 0x01 }

}
