/// <summary>
/// Reads a 256-byte table mapping single-byte codes to glyph indices, answers lookups from it, and
/// builds a GlyphMap of each code with a nonzero glyph.
/// </summary>
internal sealed class ByteCharacterMap : CharMapBase {
 private byte[] glyphIndices;

 public ByteCharacterMap(ushort platformId, ushort encodingId, FontOptions options) : base(platformId, encodingId, options) {
 }

 [TableLoad(true)]
 internal override void ReadTable(FontReader reader) {
  // Two 16-bit fields before the table are read and discarded to reach the index bytes.
  reader.ReadUInt16();
  reader.ReadUInt16();
  glyphIndices = new byte[256];
  for (int index = 0; index < glyphIndices.Length; index++) {
   glyphIndices[index] = reader.ReadByte();
  }
  base.ReadTable(reader);
 }

 public override int GetGlyphIndex(char character) {
  if (character >= '\0' && character <= 255) {
   // Codes above 255 fall outside the table and get glyph 0.
   return glyphIndices[character];
  }
  return 0;
 }

 internal override GlyphMap BuildCharMap(GlyphSource source) {
  GlyphMap map = new GlyphMap(((CharacterMapTable)GetCharacterMapTable()).HasSymbolSubtable());
  for (char character = '\0'; character <= 255; character++) {
   int glyphIndex = GetGlyphIndex(character);
   if (glyphIndex != 0) {
    GlyphInfo info = source.GetGlyph(glyphIndex);
    GlyphMetrics2 metrics = new GlyphMetrics2(character, glyphIndex, info.AdvanceWidth, info.LeftSideBearing);
    map.AddGlyph(metrics);
    // A zero-width glyph becomes the default; if several exist, the last code wins.
    if (metrics.Width() == 0) {
     map.SetDefaultGlyph(metrics);
    }
   }
  }
  return map;
 }
}
