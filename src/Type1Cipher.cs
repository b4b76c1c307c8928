/// <summary>
/// The decryption of the Type 1 font format: each plain byte is the cipher byte xor the high byte
/// of a running key, and the key then takes in the cipher byte. The encrypted part of a program
/// starts with the key 55665, every charstring and subroutine with 4330.
/// </summary>
internal static class Type1Cipher
{
    public const int ProgramKey = 55665;

    public const int CharStringKey = 4330;

    private const int C1 = 52845;

    private const int C2 = 22719;

    /// <summary>
    /// Decrypts count bytes from offset and drops the first skip plain bytes, which are random.
    /// </summary>
    public static byte[] Decrypt(byte[] data, int offset, int count, int key, int skip)
    {
        int r = key;
        byte[] plain = new byte[System.Math.Max(count - skip, 0)];
        for (int i = 0; i < count; i++)
        {
            int cipher = data[offset + i];
            if (i >= skip)
            {
                plain[i - skip] = (byte)(cipher ^ (r >> 8));
            }
            r = ((cipher + r) * C1 + C2) & 0xFFFF;
        }
        return plain;
    }
}
