using System;
using System.IO;

/// <summary>
/// Stream, byte, rounding and string helpers shared by image, font and package code.
/// </summary>
internal static class ImageStreamHelper
{
    /// <summary>
    /// False for a null text; otherwise whether value occurs in text, ignoring case if asked.
    /// </summary>
    public static bool Contains(string text, string value, bool ignoreCase)
    {
        if (text == null)
            return false;
        return text.IndexOf(value, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal) >= 0;
    }

    /// <summary>
    /// Copies from the source's current position to its end into the target.
    /// </summary>
    public static void CopyStream(Stream source, Stream target)
    {
        byte[] buffer = new byte[81920];
        int read;
        while ((read = source.Read(buffer, 0, buffer.Length)) > 0)
            target.Write(buffer, 0, read);
    }

    /// <summary>
    /// How many blocks of blockSize bytes hold length bytes: 513 bytes take two blocks of 512.
    /// </summary>
    public static int CountBlocks(long length, int blockSize)
    {
        return (int)((length + blockSize - 1) / blockSize);
    }

    /// <summary>
    /// A memory stream is returned as it is; any other stream is copied from its current position
    /// into a new memory stream, which is rewound.
    /// </summary>
    public static MemoryStream GetMemoryStreamInstance(Stream stream)
    {
        MemoryStream memoryStream = stream as MemoryStream;
        if (memoryStream != null)
            return memoryStream;
        memoryStream = new MemoryStream();
        CopyStream(stream, memoryStream);
        memoryStream.Position = 0L;
        return memoryStream;
    }

    public static bool HasText(string text)
    {
        return !string.IsNullOrEmpty(text);
    }

    /// <summary>
    /// Compares two names without regard to case.
    /// </summary>
    public static bool NamesMatch(string first, string second)
    {
        return string.Equals(first, second, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Writes zero bytes until the stream position is a multiple of size.
    /// </summary>
    public static void PadToMultiple(Stream stream, int size)
    {
        long remainder = stream.Position % size;
        if (remainder == 0L)
            return;
        byte[] padding = new byte[size - remainder];
        stream.Write(padding, 0, padding.Length);
    }

    /// <summary>
    /// The whole content of the stream, wherever it is positioned. A stream that cannot seek is
    /// read from its current position.
    /// </summary>
    public static byte[] ReadAllBytes(Stream stream)
    {
        MemoryStream memoryStream = stream as MemoryStream;
        if (memoryStream != null)
            return memoryStream.ToArray();
        if (stream.CanSeek)
            stream.Position = 0L;
        using (MemoryStream copy = new MemoryStream())
        {
            CopyStream(stream, copy);
            return copy.ToArray();
        }
    }

    /// <summary>
    /// Stores value little-endian at offset: 0x01020304 gives bytes 04 03 02 01.
    /// </summary>
    public static void WriteInt32(int value, byte[] buffer, int offset)
    {
        buffer[offset] = (byte)value;
        buffer[offset + 1] = (byte)(value >> 8);
        buffer[offset + 2] = (byte)(value >> 16);
        buffer[offset + 3] = (byte)(value >> 24);
    }

    /// <summary>
    /// Rounds to the nearest integer, halves away from zero: 2.5 gives 3 and -2.5 gives -3.
    /// </summary>
    public static int RoundToInt(double value)
    {
        return (int)Math.Round(value, MidpointRounding.AwayFromZero);
    }

    /// <summary>
    /// True for an odd value.
    /// </summary>
    public static bool IsOdd(long value)
    {
        return (value & 1L) != 0L;
    }

    /// <summary>
    /// Rounds value up to a multiple of size: 5 and 4 give 8.
    /// </summary>
    public static long RoundUpToMultiple(long value, int size)
    {
        return (value + size - 1) / size * size;
    }

    /// <summary>
    /// Up to count bytes from the stream's current position; fewer when the stream ends first.
    /// </summary>
    public static byte[] ReadBytes(Stream stream, int count)
    {
        byte[] buffer = new byte[count];
        int total = 0;
        int read;
        while (total < count && (read = stream.Read(buffer, total, count - total)) > 0)
            total += read;
        if (total == count)
            return buffer;
        byte[] result = new byte[total];
        Array.Copy(buffer, result, total);
        return result;
    }

    /// <summary>
    /// An empty byte array.
    /// </summary>
    public static byte[] EmptyBytes()
    {
        return new byte[0];
    }
}
