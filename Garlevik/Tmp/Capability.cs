/*
 * Byte-sized enumeration of four capability levels, from Limited to Full.
 */
namespace Garlevik.Tmp
{
    public enum Capability : byte
    {
        Limited = 0x00,
        Internal = 0x01,
        External = 0x02,
        Full = 0x03
    }
}
