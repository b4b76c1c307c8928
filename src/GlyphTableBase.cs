using System.IO;

/// <summary>
/// One table of a TrueType font file. A table found in a file (face, checksum, offset, length) reads
/// its content on first use through ReadHeader and ReadBody; a table made in memory (info, file)
/// starts loaded and modified, so Export builds its bytes instead of copying the file's.
/// </summary>
internal abstract class GlyphTableBase
{
    private readonly FontFace face;
    private readonly FontFileInfo info;
    private readonly FontFile2 file;
    private readonly uint checksum;
    private readonly uint offset;
    private readonly uint length;
    private bool loaded;
    private bool modified;

    protected GlyphTableBase(FontFileInfo info, FontFile2 file)
    {
        this.info = info;
        this.file = file;
        loaded = true;
        modified = true;
    }

    protected GlyphTableBase(FontFace face, uint checksum, uint offset, uint length)
    {
        this.face = face;
        this.info = face.Info();
        this.file = face.File();
        this.checksum = checksum;
        this.offset = offset;
        this.length = length;
    }

    /// <summary>
    /// The font the table belongs to.
    /// </summary>
    internal FontFile2 Font()
    {
        return file;
    }

    /// <summary>
    /// The face the table was read from; null for a table made in memory.
    /// </summary>
    internal FontFace Source()
    {
        return face;
    }

    /// <summary>
    /// Where the table starts in the font file; 0 for a table made in memory.
    /// </summary>
    internal uint GetOffset()
    {
        return offset;
    }

    internal uint GetLength()
    {
        return length;
    }

    internal bool IsModified()
    {
        return modified;
    }

    internal void SetModified(bool value)
    {
        modified = value;
    }

    /// <summary>
    /// Reads the table from its face the first time it is needed. The flag is set before reading,
    /// so a getter called while reading does not start a second read.
    /// </summary>
    internal void EnsureLoaded()
    {
        if (loaded)
        {
            return;
        }
        loaded = true;
        using (BinaryInput input = new BinaryInput(face.GetStream()))
        {
            ReadHeader(input);
            ReadBody(input);
        }
    }

    /// <summary>
    /// Puts the input at the start of the table.
    /// </summary>
    internal virtual void ReadHeader(BinaryInput input)
    {
        input.Seek((long)offset);
    }

    /// <summary>
    /// The content just read matches the file, so the table is no longer modified.
    /// </summary>
    internal virtual void ReadBody(BinaryInput input)
    {
        modified = false;
    }

    /// <summary>
    /// The table's bytes as they stand in the file, with the length and checksum of its directory
    /// entry. A table made in memory has no file bytes and exports an empty block.
    /// </summary>
    internal virtual void Export(out byte[] data, out uint length, out uint checksum)
    {
        if (face == null)
        {
            data = new byte[0];
            length = 0u;
            checksum = 0u;
            return;
        }
        using (BinaryInput input = new BinaryInput(face.GetStream()))
        {
            input.Seek((long)offset);
            data = input.ReadBytes((int)this.length);
        }
        length = this.length;
        checksum = this.checksum;
    }

    /// <summary>
    /// Takes what the writer put in the stream as the table's bytes. The checksum is the sum of the
    /// big-endian 32-bit words, the last one padded with zero bytes.
    /// </summary>
    internal void WriteBytes(BigEndianWriter2 writer, MemoryStream stream, out byte[] data, out uint length, out uint checksum)
    {
        data = stream.ToArray();
        length = (uint)data.Length;
        checksum = 0u;
        for (int i = 0; i < data.Length; i += 4)
        {
            uint word = 0u;
            for (int j = 0; j < 4; j++)
            {
                word = (word << 8) | (i + j < data.Length ? data[i + j] : 0u);
            }
            checksum += word;
        }
    }
}
