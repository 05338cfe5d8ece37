/*
 * PDU types, stored in the low four bits of a message's first header byte.
 */
namespace Garlevik.Tmp
{
    public enum PduTypeEnum : byte
    {
        Message = 0x00,
        Acknowledgment = 0x0F
    }
}
