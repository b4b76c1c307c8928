using System;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

/// <summary>
/// Helpers of the package model: number lists and matrices in markup, part names, stream copies
/// and content hashes.
/// </summary>
internal static class DashArrayFormatter
{
    private static readonly char[] Separators = new char[] { ',', ' ', '\t', '\r', '\n' };

    /// <summary>
    /// The values separated by single spaces.
    /// </summary>
    public static string Format(float[] values)
    {
        StringBuilder builder = new StringBuilder();
        for (int i = 0; i < values.Length; i++)
        {
            if (i > 0)
            {
                builder.Append(' ');
            }
            builder.Append(NumberFormatter2.FormatFloat(values[i]));
        }
        return builder.ToString();
    }

    /// <summary>
    /// Reads the six numbers m11, m12, m21, m22, offsetX, offsetY separated by commas or spaces.
    /// </summary>
    public static AffineMatrix2 ParseMatrix(string text)
    {
        string[] parts = text.Split(Separators, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length != 6)
        {
            throw new ArgumentException(text);
        }
        float[] values = new float[6];
        for (int i = 0; i < 6; i++)
        {
            values[i] = float.Parse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture);
        }
        return new AffineMatrix2(values[0], values[1], values[2], values[3], values[4], values[5]);
    }

    public static int ParseInt(string text)
    {
        return int.Parse(text.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// A part name with backslashes turned into slashes and percent escapes decoded.
    /// </summary>
    public static string Normalize(string path)
    {
        if (path == null)
        {
            return null;
        }
        return Uri.UnescapeDataString(path.Replace('\\', '/'));
    }

    /// <summary>
    /// Prepares a new document for loading or building markup: nothing external is resolved and
    /// insignificant whitespace is not kept.
    /// </summary>
    public static void Normalize(XmlDocument document)
    {
        document.XmlResolver = null;
        document.PreserveWhitespace = false;
    }

    /// <summary>
    /// Rejects a file path that is null, empty or holds characters not allowed in a path.
    /// </summary>
    public static void CheckFunctionCall(string path)
    {
        if (path == null)
        {
            throw new ArgumentNullException();
        }
        if (path.Length == 0 || path.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
        {
            throw new ArgumentException(path);
        }
    }

    /// <summary>
    /// Copies the whole source, from its start when it can seek, to the target's current position.
    /// </summary>
    public static void CopyStream(Stream source, Stream target)
    {
        if (source.CanSeek)
        {
            source.Seek(0, SeekOrigin.Begin);
        }
        byte[] buffer = new byte[81920];
        int read;
        while ((read = source.Read(buffer, 0, buffer.Length)) > 0)
        {
            target.Write(buffer, 0, read);
        }
    }

    /// <summary>
    /// Copies like <see cref="CopyStream"/>, then rewinds the target to its start.
    /// </summary>
    public static void CopyToStreamAndReset(Stream source, Stream target)
    {
        CopyStream(source, target);
        target.Seek(0, SeekOrigin.Begin);
    }

    /// <summary>
    /// Lower-case hexadecimal SHA-1 of the stream from its current position to its end.
    /// </summary>
    public static string ComputeSha1(Stream stream)
    {
        byte[] hash;
        using (SHA1 sha1 = SHA1.Create())
        {
            hash = sha1.ComputeHash(stream);
        }
        StringBuilder builder = new StringBuilder(hash.Length * 2);
        foreach (byte value in hash)
        {
            builder.Append(value.ToString("x2", CultureInfo.InvariantCulture));
        }
        return builder.ToString();
    }
}
