using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

/// <summary>
/// The object serialiser: writes numbered indirect objects to the PDF file, keeps the offset of
/// each for the cross-reference table, and encrypts the strings and streams of an object when the
/// document is encrypted.
/// </summary>
internal sealed class ContentWriter : NumberFormatter
{
    private readonly SortedDictionary<int, long> offsets = new SortedDictionary<int, long>();
    private readonly StandardSecurityHandler security;
    private int currentObject;

    internal ContentWriter(Stream stream, StandardSecurityHandler security) : base(stream)
    {
        this.security = security;
    }

    /// <summary>
    /// Starts the indirect object of the component.
    /// </summary>
    internal void BeginObject(FontComponent component)
    {
        BeginObject(component.GetObjectNumber());
    }

    /// <summary>
    /// Starts an indirect object, recording where it begins.
    /// </summary>
    internal void BeginObject(int number)
    {
        EnsureLineStart();
        offsets[number] = GetPosition();
        currentObject = number;
        Write(number.ToString(CultureInfo.InvariantCulture) + " 0 obj");
        WriteLine();
    }

    /// <summary>
    /// Ends the current indirect object.
    /// </summary>
    internal void EndObject()
    {
        EnsureLineStart();
        Write("endobj");
        WriteLine();
        currentObject = 0;
    }

    /// <summary>
    /// Writes the stream body of the current object; its dictionary must already give the length.
    /// </summary>
    internal void WriteStreamBody(byte[] data)
    {
        EnsureLineStart();
        Write("stream");
        WriteLine();
        WriteBytes(Encrypt(data));
        WriteLine();
        Write("endstream");
        WriteLine();
    }

    /// <summary>
    /// Literal strings inside an object of an encrypted file are encrypted with the object's key
    /// and written in hexadecimal.
    /// </summary>
    internal override string FormatString(string text)
    {
        if (security == null || currentObject == 0)
            return base.FormatString(text);
        byte[] data = Encrypt(ToBytes(text));
        StringBuilder builder = new StringBuilder(data.Length * 2 + 2);
        builder.Append('<');
        foreach (byte b in data)
            builder.Append(b.ToString("X2", CultureInfo.InvariantCulture));
        builder.Append('>');
        return builder.ToString();
    }

    private byte[] Encrypt(byte[] data)
    {
        if (security == null || currentObject == 0)
            return data;
        return security.Encrypt(data, currentObject, 0);
    }

    /// <summary>
    /// Object numbers written so far, with the offset of each.
    /// </summary>
    internal SortedDictionary<int, long> GetOffsets()
    {
        return offsets;
    }
}
