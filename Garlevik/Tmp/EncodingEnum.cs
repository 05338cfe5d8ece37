/*
 * Text encoding codes, kept in the low five bits of a message's third header byte.
 */
namespace Garlevik.Tmp
{
    public enum EncodingEnum : byte
    {
        UnicodeLE = 4
    }
}
