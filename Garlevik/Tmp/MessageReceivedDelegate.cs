/*
 * Handler signature that Tmp uses to raise each parsed incoming message.
 */
namespace Garlevik.Tmp
{
    public delegate void MessageReceivedDelegate(Message message);
}
