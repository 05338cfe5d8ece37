namespace Garlevik.Xnl.Messages
{
    /// <summary>
    /// One entry of the DeviceSysMapBroadcast, big-endian; bits 8-15 of LogicalIdentifier give
    /// the device type.
    /// </summary>
    public class SysmapDevice
    {
        [StructField(Order = 1)]
        public ushort LogicalIdentifier { get; set; }

        [StructField(Order = 2)]
        public ushort XNLAddress { get; set; }
    }
}
