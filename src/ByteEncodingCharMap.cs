/// <summary>
/// Format 0 of the character map: one glyph index byte for each of the codes 0 to 255.
/// </summary>
internal sealed class ByteEncodingCharMap : CharMapBase3
{
    private byte[] glyphIds;

    internal ByteEncodingCharMap(ushort platformId, ushort encodingId, Header header) : base(platformId, encodingId, header)
    {
    }

    /// <summary>
    /// Reads length and language, then the 256 glyph index bytes.
    /// </summary>
    internal override void ReadTable(BinaryInput input)
    {
        input.pli();
        input.pli();
        glyphIds = input.ReadBytes(256);
        base.ReadTable(input);
    }

    public override int GetGlyphIndex(char character)
    {
        if (glyphIds == null || character > 255)
        {
            return 0;
        }
        return glyphIds[character];
    }
}
