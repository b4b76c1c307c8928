using System.Collections.Generic;

/// <summary>
/// Reads the encrypted part of a Type 1 font program. The block's size gives where that part
/// starts; it is taken from the binary segments that follow there, or from hexadecimal text, or
/// from the bytes as they stand, decrypted with the program key, and its four random leading bytes
/// dropped. The plain bytes replace the block's data and are read from position 0.
/// </summary>
internal sealed class StyleCollection : FontProgramReader
{
    public StyleCollection(DataBlock block) : base(Decrypt(block))
    {
    }

    private static DataBlock Decrypt(DataBlock block)
    {
        byte[] cipher = CipherText(block.GetData(), block.GetSize());
        block.SetData(Type1Cipher.Decrypt(cipher, 0, cipher.Length, Type1Cipher.ProgramKey, 4));
        return block;
    }

    private static byte[] CipherText(byte[] data, int start)
    {
        int p = System.Math.Max(0, System.Math.Min(start, data.Length));
        while (p < data.Length && IsSpace(data[p]))
        {
            p++;
        }
        List<byte> cipher = new List<byte>();
        if (p + 6 <= data.Length && data[p] == 128 && data[p + 1] == 2)
        {
            // Binary segments: 128, 2 and a little-endian length before each.
            while (p + 6 <= data.Length && data[p] == 128 && data[p + 1] == 2)
            {
                int length = data[p + 2] | data[p + 3] << 8 | data[p + 4] << 16 | data[p + 5] << 24;
                p += 6;
                for (int i = 0; i < length && p < data.Length; i++, p++)
                {
                    cipher.Add(data[p]);
                }
            }
            return cipher.ToArray();
        }
        if (p + 4 <= data.Length && IsHexDigit(data[p]) && IsHexDigit(data[p + 1]) && IsHexDigit(data[p + 2]) && IsHexDigit(data[p + 3]))
        {
            // Hexadecimal text runs to the first byte that is neither a digit nor white space; an
            // odd last digit is dropped, and so are the zeros of the trailer.
            int high = -1;
            for (; p < data.Length && (IsHexDigit(data[p]) || IsSpace(data[p])); p++)
            {
                if (IsSpace(data[p]))
                {
                    continue;
                }
                if (high < 0)
                {
                    high = HexValue(data[p]);
                }
                else
                {
                    cipher.Add((byte)(high << 4 | HexValue(data[p])));
                    high = -1;
                }
            }
            int end = cipher.Count;
            while (end > 0 && cipher[end - 1] == 0)
            {
                end--;
            }
            cipher.RemoveRange(end, cipher.Count - end);
            return cipher.ToArray();
        }
        for (; p < data.Length; p++)
        {
            cipher.Add(data[p]);
        }
        return cipher.ToArray();
    }

    private static bool IsSpace(byte value)
    {
        return value == 9 || value == 10 || value == 12 || value == 13 || value == 32;
    }

    internal static bool IsHexDigit(byte value)
    {
        return (value >= 48 && value <= 57) || (value >= 65 && value <= 70) || (value >= 97 && value <= 102);
    }

    private static int HexValue(byte value)
    {
        if (value <= 57)
        {
            return value - 48;
        }
        return (value & 0xDF) - 55;
    }
}
