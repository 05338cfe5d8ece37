namespace Garlevik.Xnl
{
    /// <summary>
    /// TEA, 32 rounds, which answers the radio's authentication challenge.
    /// </summary>
    public static class Tea
    {
        /// <summary>
        /// Encrypts an 8-byte block read as two big-endian words, and returns the result the
        /// same way.
        /// </summary>
        public static byte[] Encrypt(byte[] block, uint[] key, uint delta)
        {
            uint v0 = (uint)(block[0] << 24 | block[1] << 16 | block[2] << 8 | block[3]);
            uint v1 = (uint)(block[4] << 24 | block[5] << 16 | block[6] << 8 | block[7]);
            uint sum = 0;
            for (int i = 0; i < 32; i++)
            {
                sum += delta;
                v0 += ((v1 << 4) + key[0]) ^ (v1 + sum) ^ ((v1 >> 5) + key[1]);
                v1 += ((v0 << 4) + key[2]) ^ (v0 + sum) ^ ((v0 >> 5) + key[3]);
            }
            return new byte[] { (byte)(v0 >> 24), (byte)(v0 >> 16), (byte)(v0 >> 8), (byte)v0,
                (byte)(v1 >> 24), (byte)(v1 >> 16), (byte)(v1 >> 8), (byte)v1 };
        }
    }
}
