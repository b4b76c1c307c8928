using System.Collections.Generic;

/// <summary>
/// Format 8 of the character map (mixed 16 and 32-bit codes): groups of consecutive codes, each
/// mapped to consecutive glyphs from the group's first glyph.
/// </summary>
internal sealed class MixedCodeCharMap : CharMapBase3
{
    private uint[] startCodes;
    private uint[] endCodes;
    private uint[] startGlyphs;

    internal MixedCodeCharMap(ushort platformId, ushort encodingId, Header header) : base(platformId, encodingId, header)
    {
    }

    /// <summary>
    /// Reads length and language, skips the 8192-byte table that marks the high halves of 32-bit
    /// codes, then reads the group count and the groups (start code, end code, start glyph).
    /// </summary>
    internal override void ReadTable(BinaryInput input)
    {
        input.ReadUInt32();
        input.ReadUInt32();
        input.ReadBytes(8192);
        uint count = input.ReadUInt32();
        startCodes = new uint[count];
        endCodes = new uint[count];
        startGlyphs = new uint[count];
        for (uint i = 0; i < count; i++)
        {
            startCodes[i] = input.ReadUInt32();
            endCodes[i] = input.ReadUInt32();
            startGlyphs[i] = input.ReadUInt32();
        }
        base.ReadTable(input);
    }

    public override int GetGlyphIndex(char character)
    {
        if (startCodes == null)
        {
            return 0;
        }
        for (int i = 0; i < startCodes.Length; i++)
        {
            if (character >= startCodes[i] && character <= endCodes[i])
            {
                return (int)(startGlyphs[i] + (character - startCodes[i]));
            }
        }
        return 0;
    }

    public override List<uint> GetCodePoints()
    {
        List<uint> codePoints = new List<uint>();
        if (startCodes == null)
        {
            return codePoints;
        }
        for (int i = 0; i < startCodes.Length; i++)
        {
            for (ulong code = startCodes[i]; code <= endCodes[i]; code++)
            {
                codePoints.Add((uint)code);
            }
        }
        return codePoints;
    }
}
