using System.IO;

/// <summary>
/// Base of the font tables that can be written back into a font file.
/// </summary>
internal abstract class FontOptions
{
    /// <summary>
    /// Writes the table's bytes in font-file order.
    /// </summary>
    internal abstract void WriteTo(FontWriter writer);

    /// <summary>
    /// The table's bytes in a new stream; its buffer holds exactly Length bytes of table data.
    /// </summary>
    internal MemoryStream ToStream()
    {
        MemoryStream stream = new MemoryStream();
        WriteTo(new FontWriter(stream));
        return stream;
    }
}
