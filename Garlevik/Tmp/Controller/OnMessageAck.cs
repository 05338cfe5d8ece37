/*
 * Callback type that TmpController invokes with the caller's tag when an acknowledgment arrives.
 */
namespace Garlevik.Tmp.Controller
{
    public delegate void OnMessageAck(object tag);
}
