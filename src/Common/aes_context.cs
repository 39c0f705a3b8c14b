namespace Common
{
    /// <summary>
    /// AES key schedule as AES.aes_setkey_enc/aes_setkey_dec build it: buf holds the round keys,
    /// rk points at them, and nr is the number of rounds (10, 12 or 14).
    /// </summary>
    public class aes_context
    {
        public int nr;
        public uint[] rk;
        public uint[] buf;
    }
}
