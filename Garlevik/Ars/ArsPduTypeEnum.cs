namespace Garlevik.Ars
{
    /// <summary>
    /// These values fill the low four bits of the header byte, so PduType is read through the 0x0F
    /// mask.
    /// </summary>
    public enum ArsPduTypeEnum : byte
    {
        Register = 0x00,
        Ack = 0x01,
        Query = 0x02,
        QueryResponse = 0x03
    }
}
