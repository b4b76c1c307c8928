/*
 * Byte and string helpers: one decodes bytes as ASCII and strips XML namespace declarations, two
 * convert between bytes and chars one for one, and three byte-sequence tests all call MatchesAt to
 * compare one array with another at a given offset.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;

internal sealed class ByteHelper
{
    /// <summary>
    /// Converts a byte array to a string.
    /// </summary>
    /// <param name="data">
    /// The data.
    /// </param>
    /// <returns>
    /// System.String.
    /// </returns>
    public static string NormalizeAsciiText(byte[] data)
    {
        // Encoding.ASCII turns each byte above 0x7F into '?'. CRLF then collapses to a bare CR.
        // The default namespace form is removed before the prefixed form, which the first pattern
        // cannot match because it needs = right after xmlns.
        string result = System.Text.Encoding.ASCII.GetString(data);
        result = result.Replace("\r\n", "\r");
        result = Regex.Replace(result, @"xmlns=""\S+""", "");
        return Regex.Replace(result, @"xmlns:\S+=""\S+""", "");
    }
    public static string BytesToLatin1String(byte[] data)
    {
        char[] charData = new char[data.Length];
        for (int i = 0; i < data.Length; i++)
        {
            charData[i] = (char)data[i];
        }
        return new string(charData);
    }

    public static byte[] StringToBytes(string data)
    {
        byte[] buffer = new byte[data.Length];
        for (int i = 0; i < data.Length; i++)
        {
            // Each char keeps only its low byte, so U+0141 becomes 0x41; BytesToLatin1String
            // reverses this only for chars up to U+00FF.
            buffer[i] = (byte)data[i];
        }
        return buffer;
    }

    /// <summary>
    /// arrays comparing
    /// </summary>
    /// <param name="m1">first array</param>
    /// <param name="m2">second array</param>
    /// <returns>true if array1 equals to the array2, false otherwise</returns>
    public static bool ContainsSequence(byte[] m1, byte[] m2)
    {
        // With equal lengths, MatchesAt can fit only at offset 0, so this is true only for
        // identical arrays.
        if (m1.Length != m2.Length)
            return false;
        for (int i = 0; i < m1.Length; ++i)
        {
            if (MatchesAt(m1, i, m2))
                return true;
        }
        return false;
    }

    public static bool ContainsAnywhere(byte[] m1, byte[] m2)
    {
        for (int i = 0; i < m1.Length; ++i)
        {
            if (MatchesAt(m1, i, m2))
                return true;
        }
        return false;
    }

    public static bool MatchesAt(byte[] m1, int offset, byte[] m2)
    {
        // An empty m2 matches at any offset up to m1.Length, so ContainsAnywhere is true for it
        // unless m1 is empty.
        if (offset + m2.Length > m1.Length)
            return false;
        for (int i = offset; i < offset + m2.Length; ++i)
        {
            if (m1[i] != m2[i - offset])
                return false;
        }
        return true;
    }
}
