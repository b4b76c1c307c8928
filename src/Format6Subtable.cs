/// <summary>
/// Format 6 of the character map: one dense run of glyph indices for the codes from firstCode on.
/// </summary>
internal sealed class Format6Subtable : CharMapBase
{
    private int language;
    private int firstCode;
    private int[] glyphIds;

    public Format6Subtable(ushort platformId, ushort encodingId, FontOptions owner)
        : base(platformId, encodingId, owner)
    {
    }

    /// <summary>
    /// Reads length, language, first code and entry count, then one glyph index per entry.
    /// </summary>
    internal override void ReadTable(FontReader reader)
    {
        reader.ReadUInt16();
        language = reader.ReadUInt16();
        firstCode = reader.ReadUInt16();
        int entryCount = reader.ReadUInt16();
        glyphIds = new int[entryCount];
        for (int i = 0; i < entryCount; i++)
        {
            glyphIds[i] = reader.ReadUInt16();
        }
        base.ReadTable(reader);
    }

    public override int GetGlyphIndex(char character)
    {
        int index = character - firstCode;
        if (index < 0 || index >= glyphIds.Length)
        {
            return 0;
        }
        return glyphIds[index];
    }
}
