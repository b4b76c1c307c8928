/// <summary>
/// Maps characters to glyph indices from a table laid out as 256 first-byte entries, then range
/// headers, then one shared run of 16-bit glyph IDs. ReadTable must run first. It fills highBytes,
/// reads one GlyphRange header per distinct highBytes value, loads the glyph IDs spanned by all
/// ranges, and then hands the reader to the base class. GetGlyphIndex and GetCodePoints use only
/// that in-memory state: a character's first byte picks a range through highBytes[ch] / 8, and the
/// second byte indexes into that range's part of glyphIds.
/// </summary>
internal sealed class CharacterMap : CharMapBase3 {
    internal CharacterMap(ushort a, ushort b, Header c)
        : base(a, b, c) {
    }
    private struct GlyphRange {
        public ushort FirstChar;
        public ushort CharCount;
        public short GlyphDelta;
        public ushort Offset;
        /// <summary>
        /// This is the position of the Offset field, so DataOffset + Offset is where this range's
        /// glyph IDs begin.
        /// </summary>
        public long DataOffset;
    }
    private CharacterMap.GlyphRange[] ranges = null;
    /// <summary>
    /// Holds the raw value read for each first byte. Divided by 8 it is an index into ranges, and
    /// zero marks a single-byte code.
    /// </summary>
    private int[] highBytes = new int[256];
    private ushort[] glyphIds = null;
    /// <summary>
    /// Lowest glyph-ID start over all ranges. glyphIds[0] is the ID stored there, so a position p
    /// maps to glyphIds[(p - glyphBase) / 2].
    /// </summary>
    private long glyphBase = 0;
    internal override void ReadTable(BinaryInput a) {
        // The first two 16-bit values are read and dropped so the reader reaches the 256-entry key
        // array.
        a.pli();
        a.pli();
        // Serves only as a set: the count of distinct keys decides how many range headers are read
        // next.
        System.Collections.Generic.Dictionary<int, int> tmpRangeLengths = new System.Collections.Generic.Dictionary<int, int>();
        for (int i = 0; i < 256; ++i) {
            highBytes[i] = a.pli();
            tmpRangeLengths[highBytes[i]] = 0;
        }
        ranges = new CharacterMap.GlyphRange[tmpRangeLengths.Count];
        // Starts at Length() - 1 so that any range start lower than that replaces it in the
        // minimum below.
        glyphBase = a.Length() - 1;
        long maxOffset = 0;
        for (int i = 0; i < ranges.Length; ++i) {
            ranges[i] = new CharacterMap.GlyphRange();
            ranges[i].FirstChar = a.pli();
            ranges[i].CharCount = a.pli();
            ranges[i].GlyphDelta = a.plg();
            ranges[i].Offset = a.pli();
            // The range offset counts from the offset field itself, two bytes back.
            ranges[i].DataOffset = a.crv() - 2;
            // Example: ranges starting at 100 and 120 with 10 and 5 characters cover 100..120 and
            // 120..130. That gives glyphBase 100, maxOffset 130 and 15 glyph IDs.
            long tmpStart = ranges[i].DataOffset + ranges[i].Offset;
            long tmpEnd = ranges[i].DataOffset + ranges[i].Offset + ranges[i].CharCount * 2;
            if (tmpStart < glyphBase)
                glyphBase = tmpStart;
            if (tmpEnd > maxOffset)
                maxOffset = tmpEnd;
        }
        long glyphCount = (maxOffset - glyphBase) / 2;
        // A span that comes out negative gives an empty array; a negative array size would throw
        // OverflowException.
        if (glyphCount < 0)
            glyphCount = 0;
        glyphIds = new ushort[(int)glyphCount];
        // All glyph IDs are read in one pass from glyphBase, so ranges that overlap or leave gaps
        // share one flat array.
        a.crv(glyphBase);
        for (long i = 0; i < glyphIds.Length; ++i) {
            glyphIds[i] = a.pli();
        }
        // The base call comes last, with the reader left just past the glyph IDs.
        base.ReadTable(a);
    }
    public override int GetGlyphIndex(char a) {
        int encIdx;
        GlyphRange bitmap;
        byte secondChar;
        // The default bytes are the char's 16-bit value in machine byte order. Non-Unicode
        // encodings replace them with the output of GetCharacterBytes, which can be a single byte.
        byte[] bufc = System.BitConverter.GetBytes((short)a);
        if (!IsUnicodeEncoding()) {
            bufc = GetCharacterBytes(a);
        }
        byte ch = bufc[0];
        int arrayIndex;
        if (bufc.Length > 1) {
            // A range index of zero means ch is a single-byte code. The first byte is then looked
            // up in range 0 and bufc[1] is ignored.
            arrayIndex = highBytes[ch] / 8;
            if (arrayIndex == 0)
                secondChar = ch;
            else
                secondChar = bufc[1];
        }
        else {
            arrayIndex = 0;
            secondChar = ch;
        }
        // A range index beyond the headers that were read maps to glyph 0.
        if (arrayIndex >= ranges.Length)
            return 0;
        bitmap = ranges[arrayIndex];
        if (bitmap.FirstChar <= secondChar && secondChar < bitmap.FirstChar + bitmap.CharCount) {
            // Example: a range start of 120 with glyphBase 100, FirstChar 0x40 and secondChar 0x45
            // gives (120 - 100) / 2 + 5 = 15.
            long glyphIndex = (bitmap.DataOffset + bitmap.Offset - glyphBase) / 2 + (secondChar - bitmap.FirstChar);
            if (glyphIndex < 0 || glyphIndex >= glyphIds.Length)
                return 0;
            encIdx = glyphIds[glyphIndex];
            // ID 0 is returned unchanged. Any other ID gets the signed delta added modulo 65536,
            // so ID 2 with delta -5 becomes 65533.
            if (encIdx != 0) {
                encIdx += bitmap.GlyphDelta;
                encIdx &= 0xFFFF;
            }
            return encIdx;
        }
        return 0;
    }
    public override System.Collections.Generic.List<uint> GetCodePoints() {
        System.Collections.Generic.List<uint> arrayChars = new System.Collections.Generic.List<uint>();
        byte[] Buff = new byte[2];
        for (int ch = 0; ch < 256; ch++) {
            if (highBytes[ch] == 0) {
                // Single-byte codes are checked directly against glyphIds[ch], and only codes with
                // a nonzero entry are listed.
                if (ch < glyphIds.Length && glyphIds[ch] != 0)
                    arrayChars.Add((uint)ch);
            }
            else {
                int a = highBytes[ch] / 8;
                if (a >= ranges.Length)
                    continue;
                // Every second byte in the range is listed, without checking its glyph ID.
                for (uint second = ranges[a].FirstChar; second < ranges[a].FirstChar + ranges[a].CharCount; second++) {
                    Buff[0] = (byte)ch;
                    Buff[1] = (byte)second;
                    // ToUInt16 reads Buff in machine byte order. On little-endian hardware ch
                    // becomes the low byte, so 0x81 followed by 0x40 gives 0x4081.
                    arrayChars.Add((uint)System.BitConverter.ToUInt16(Buff, 0));
                }
            }
        }
        return arrayChars;
    }
}
