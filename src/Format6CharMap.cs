/// <summary>
/// Format 6 of the character map: one dense run of glyph indices for the codes from firstCode on.
/// </summary>
internal sealed class Format6CharMap : CharMapBase3
{
    private ushort firstCode;
    private ushort[] glyphIds;

    internal Format6CharMap(ushort platformId, ushort encodingId, Header header) : base(platformId, encodingId, header)
    {
    }

    /// <summary>
    /// Reads length, language, first code and entry count, then one glyph index per entry.
    /// </summary>
    internal override void ReadTable(BinaryInput input)
    {
        input.pli();
        input.pli();
        firstCode = input.pli();
        ushort entryCount = input.pli();
        glyphIds = new ushort[entryCount];
        for (int i = 0; i < entryCount; i++)
        {
            glyphIds[i] = input.pli();
        }
        base.ReadTable(input);
    }

    public override int GetGlyphIndex(char character)
    {
        if (glyphIds == null)
        {
            return 0;
        }
        int index = character - firstCode;
        if (index < 0 || index >= glyphIds.Length)
        {
            return 0;
        }
        return glyphIds[index];
    }
}
