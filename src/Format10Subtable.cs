/// <summary>
/// Format 10 of the character map: a dense run of glyph indices with 32-bit codes. Only codes of
/// the basic plane can be asked for, as characters.
/// </summary>
internal sealed class Format10Subtable : CharMapBase
{
    private uint language;
    private uint startCode;
    private int[] glyphIds;

    public Format10Subtable(ushort platformId, ushort encodingId, FontOptions owner)
        : base(platformId, encodingId, owner)
    {
    }

    /// <summary>
    /// The format and the reserved word before it are read by the enclosing table; this reads
    /// length, language, start code and count, then one glyph index per code.
    /// </summary>
    internal override void ReadTable(FontReader reader)
    {
        reader.ReadUInt32();
        language = reader.ReadUInt32();
        startCode = reader.ReadUInt32();
        uint count = reader.ReadUInt32();
        glyphIds = new int[count];
        for (int i = 0; i < glyphIds.Length; i++)
        {
            glyphIds[i] = reader.ReadUInt16();
        }
        base.ReadTable(reader);
    }

    public override int GetGlyphIndex(char character)
    {
        long index = (long)character - startCode;
        if (index < 0 || index >= glyphIds.Length)
        {
            return 0;
        }
        return glyphIds[index];
    }
}
