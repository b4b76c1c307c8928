using System;
using System.Globalization;
using System.IO;
using System.Text;
using Aspose.Rendering.Pdf;

/// <summary>
/// A stream object: collects its data (content operators, a CMap, image or font bytes) and
/// writes it as an indirect object, encoded by the filter the document's text compression
/// selects.
/// </summary>
internal class ContentStreamBuilder : FontComponent
{
    private readonly MemoryStream data = new MemoryStream();

    internal ContentStreamBuilder(DocumentContext3 context) : base(context)
    {
    }

    /// <summary>
    /// The stream that collects the data.
    /// </summary>
    internal MemoryStream GetStream()
    {
        return data;
    }

    /// <summary>
    /// The data collected so far.
    /// </summary>
    internal byte[] GetContent()
    {
        return data.ToArray();
    }

    internal void WriteByte(byte value)
    {
        data.WriteByte(value);
    }

    /// <summary>
    /// Writes text as it is.
    /// </summary>
    internal void Write(string text)
    {
        byte[] bytes = NumberFormatter.ToBytes(text);
        data.Write(bytes, 0, bytes.Length);
    }

    /// <summary>
    /// Writes a character code as four hexadecimal digits.
    /// </summary>
    internal void WriteHexCode(int code)
    {
        Write(code.ToString("X4", CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// Writes the numbers as an array.
    /// </summary>
    internal void WriteArray(float[] values)
    {
        StringBuilder builder = new StringBuilder("[");
        for (int i = 0; i < values.Length; i++)
        {
            if (i > 0)
                builder.Append(' ');
            builder.Append(NumberFormatter.FormatNumber(values[i]));
        }
        builder.Append(']');
        Write(builder.ToString());
    }

    internal void WriteFormat(string format, string first)
    {
        Write(string.Format(CultureInfo.InvariantCulture, format, first));
    }

    internal void WriteFormat(string format, string first, string second)
    {
        Write(string.Format(CultureInfo.InvariantCulture, format, first, second));
    }

    internal void Write(byte[] buffer, int offset, int count)
    {
        data.Write(buffer, offset, count);
    }

    /// <summary>
    /// Writes the text and ends the line.
    /// </summary>
    internal void WriteLine(string line)
    {
        Write(line);
        data.WriteByte((byte)'\n');
    }

    internal void WriteLineFormat(string format, string first)
    {
        WriteLine(string.Format(CultureInfo.InvariantCulture, format, first));
    }

    internal void WriteLineFormat(string format, string first, string second)
    {
        WriteLine(string.Format(CultureInfo.InvariantCulture, format, first, second));
    }

    /// <summary>
    /// Writes one token followed by a space.
    /// </summary>
    internal void WriteToken(string token)
    {
        Write(token);
        data.WriteByte((byte)' ');
    }

    /// <summary>
    /// Writes the six numbers of the matrix followed by the operator.
    /// </summary>
    internal void WriteMatrix(AffineMatrix2 matrix, string op)
    {
        WriteLine(NumberFormatter.FormatMatrix(matrix) + " " + op);
    }

    /// <summary>
    /// The filter the stream is encoded with: Flate for Flate text compression (also standing in
    /// for LZW), run-length for Rle, none otherwise.
    /// </summary>
    internal virtual FilterDescriptor CreateFilter()
    {
        switch (SettingsProvider.GetSaveOptions().GetTextCompression())
        {
            case PdfTextCompressionCore.Flate:
            case PdfTextCompressionCore.Lzw:
                return new CompressionOptions();
            case PdfTextCompressionCore.Rle:
                return new CompressionFilter();
            default:
                return null;
        }
    }

    /// <summary>
    /// Writes the entries of the stream dictionary beyond the length and filter; the base gives
    /// the decoded length.
    /// </summary>
    internal virtual void WriteParameters(ContentWriter writer)
    {
        writer.WriteIntEntry("/DL", (int)data.Length);
    }

    /// <summary>
    /// Writes the stream object: dictionary with length and filter entries, then the encoded data.
    /// </summary>
    public override void WriteTo(ContentWriter writer)
    {
        FilterDescriptor filter = CreateFilter();
        byte[] raw = data.ToArray();
        byte[] encoded = filter == null ? raw : filter.Encode(raw, 0, raw.Length);
        writer.BeginObject(this);
        writer.BeginDictionary();
        WriteParameters(writer);
        if (filter != null)
            filter.WriteOptions(writer);
        writer.WriteIntEntry("/Length", encoded.Length);
        writer.EndDictionary();
        writer.WriteStreamBody(encoded);
        writer.EndObject();
    }
}
