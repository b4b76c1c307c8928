/*
 * Maps characters to glyph indices through a table of 256 key values indexed by a first byte, a
 * list of segments, and a shared array of 16-bit glyph ids. ReadTable reads the keys, sizes the
 * segment list by how many distinct keys occur, reads each segment, and then loads one array that
 * spans every segment's byte range. GetGlyphIndex picks a segment from the character's first byte,
 * finds the code's slot in that array, and applies the segment's delta. BuildCharMap queries every
 * 16-bit character and collects the glyphs that map to a nonzero index.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

internal sealed class SegmentedCharMap : CharMapBase
{
    public SegmentedCharMap(ushort platformId, ushort encodingId, FontOptions options) : base(platformId, encodingId, options) { }

    [TableLoad(true)]
    internal override void ReadTable(FontReader reader)
    {
        // These two 16-bit header values are read only to move past them.
        reader.ReadUInt16();
        reader.ReadUInt16();
        Dictionary<int, object> distinctKeys = new Dictionary<int, object>();
        for (int key = 0; key < 256; key++)
        {
            subHeaderKeys[key] = reader.ReadUInt16();
            // Distinct key values set the segment count: keys using only 0 and 8 give 2 segments.
            distinctKeys[subHeaderKeys[key]] = null;
        }

        segments = new Segment[distinctKeys.Count];
        // The start begins at the last stream byte and drops to the lowest range start; the end
        // begins at 0 and rises to the highest range end.
        glyphArrayStart = reader.GetStream().Length - 1;
        long glyphArrayEnd = 0;
        for (int index = 0; index < segments.Length; index++)
        {
            segments[index] = new Segment();
            segments[index].StartCode = reader.ReadUInt16();
            segments[index].SegmentLength = reader.ReadUInt16();
            segments[index].IdDelta = reader.ReadInt16();
            segments[index].IdRangeOffset = reader.ReadUInt16();
            segments[index].GlyphOffset = reader.GetStream().Position - 2;
            // IdRangeOffset counts bytes from that field itself, two bytes back, which is why
            // GlyphOffset records that position.
            long start = segments[index].GlyphOffset + segments[index].IdRangeOffset;
            // Each segment covers SegmentLength 16-bit entries. For example, with offset 10 and
            // length 3 the range spans 6 bytes, from GlyphOffset+10 to GlyphOffset+16.
            long end = segments[index].GlyphOffset + segments[index].IdRangeOffset + segments[index].SegmentLength * 2;
            if (start < glyphArrayStart) glyphArrayStart = start;
            if (end > glyphArrayEnd) glyphArrayEnd = end;
        }

        long streamLength = reader.GetStream().Length;
        // The end is clamped to the stream and kept no lower than the start, so the array length
        // is never negative.
        if (glyphArrayEnd > streamLength) glyphArrayEnd = streamLength;
        if (glyphArrayEnd < glyphArrayStart) glyphArrayEnd = glyphArrayStart;

        // One entry per 2 bytes across the union of all segment ranges; the stream is then
        // positioned at its start for reading.
        glyphIndexArray = new ushort[(glyphArrayEnd - glyphArrayStart) / 2];
        reader.GetStream().Seek(glyphArrayStart, System.IO.SeekOrigin.Begin);
        for (long position = 0; position < glyphIndexArray.Length; position++) glyphIndexArray[position] = reader.ReadUInt16();

        base.ReadTable(reader);
    }

    public override int GetGlyphIndex(char character)
    {
        // Unicode encodings take the character's two bytes from BitConverter in machine byte
        // order; other encodings take bytes from EncodeCharacter.
        byte[] bytes = System.BitConverter.GetBytes((short)character);
        if (!IsUnicodeEncoding()) bytes = EncodeCharacter(character);
        byte firstByte = bytes[0];

        byte code;
        int segmentIndex;
        if (bytes.Length > 1)
        {
            // The key divided by 8 picks the segment: key 16 selects segment 2. Segment 0 uses the
            // first byte itself as the code, and any other segment uses the second byte.
            segmentIndex = subHeaderKeys[firstByte] / 8;
            if (segmentIndex == 0)
                code = firstByte;
            else
                code = bytes[1];
        }
        else
        {
            segmentIndex = 0;
            code = firstByte;
        }

        // A segment index outside the table maps the character to glyph 0.
        if (segmentIndex < 0 || segmentIndex >= segments.Length)
            return 0;

        Segment segment = segments[segmentIndex];
        if (segment.StartCode <= code && code < segment.StartCode + segment.SegmentLength)
        {
            // The absolute byte position GlyphOffset + IdRangeOffset, minus the array start and
            // halved, gives that segment's first slot; code − StartCode then steps into it. With
            // GlyphOffset 530, IdRangeOffset 10 and start 540, the first slot is (540 − 540) / 2 =
            // 0.
            long glyphPosition = (segment.GlyphOffset + (long)segment.IdRangeOffset - glyphArrayStart) / 2 + (code - segment.StartCode);
            if (glyphPosition < 0 || glyphPosition >= glyphIndexArray.Length)
                return 0;
            int glyph = glyphIndexArray[glyphPosition];
            // A stored 0 is glyph 0 and is returned without IdDelta.
            if (glyph != 0)
            {
                glyph += segment.IdDelta;
                // Keeps the result within 16 bits, so a negative sum wraps as well.
                glyph &= 0xFFFF;
            }
            return glyph;
        }
        else
            return 0;
    }

    internal override GlyphMap BuildCharMap(GlyphSource source)
    {
        GlyphMap map = new GlyphMap(((CharacterMapTable)GetCharacterMapTable()).HasSymbolSubtable());
        // Incrementing the char past 65535 would wrap it to 0, so the loop exits after handling
        // 65535 instead of testing at the top.
        for (char i = '\0'; ; i++)
        {
            int ignore = GetGlyphIndex(i);
            // Characters mapped to glyph 0 are left out of the map.
            if (ignore > 0)
            {
                GlyphInfo info = source.GetGlyph(ignore);
                GlyphMetrics2 metrics = new GlyphMetrics2(i, ignore, info.AdvanceWidth, info.LeftSideBearing);
                map.AddGlyph(metrics);
                // Each zero-width glyph found is passed to SetDefaultGlyph as the scan reaches it.
                if (metrics.Width() == 0)
                    map.SetDefaultGlyph(metrics);
            }
            if (i >= 65535) break;
        }
        return map;
    }

    private struct Segment
    {
        public ushort StartCode, SegmentLength, IdRangeOffset;
        public short IdDelta;
        /// <summary>
        /// The stream position of the IdRangeOffset field; glyph slot positions are measured from
        /// it.
        /// </summary>
        public long GlyphOffset;
    }

    private Segment[] segments;
    private ushort[] glyphIndexArray;
    private long glyphArrayStart;
    private int[] subHeaderKeys = new int[256];
}
