/*
 * Chooses how Util orders multi-byte fields: XCMP little-endian, XNL big-endian.
 */
namespace Garlevik.Xnl.Constants
{
    public enum ByteOrder
    {
        LITTLE_ENDIAN,
        BIG_ENDIAN
    }
}
