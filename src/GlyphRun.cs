/// <summary>
/// Holds a run of glyphs for a piece of text in one font, along with per-run state: enabled and
/// locked flags, spacing, offset and a layout table. Both constructors map each character through
/// the font's character map, which needs the font to be a FontFile3 at runtime. The shaped form
/// also tags each glyph with the cluster at the same index. Initialize then stores the font and
/// resets the flags, spacing and offset to false and zero; layout stays null until it is set.
/// </summary>
sealed class GlyphRun
{
 System.Collections.Generic.List<GlyphEntry> glyphs;
 string text;
 bool isEnabled;
 FontFile2 font;
 bool isLocked;
 ushort spacing;
 ushort offset;
 GlyphIndexTable layout;
 internal GlyphRun ( string text, FontFile2 font )
 {
  glyphs = new System.Collections.Generic.List<GlyphEntry>();
  this.text = text;
  string chars = text;
  for (int i = 0; i < chars.Length; i++)
  {
   char c = chars[i];
   glyphs.Add(new GlyphEntry(((FontFile3)font).GetCharMap().GetGlyph(c)));
  }
  Initialize(font);
 }
 internal GlyphRun ( ScriptShaper.ShapedText shaped, FontFile2 font )
 {
  glyphs = new System.Collections.Generic.List<GlyphEntry>();
  text = shaped.Text();
  // Clusters() needs at least one entry for each character of Text(), or indexing it throws.
  for (int i = 0; i < shaped.Text().Length; i++)
  {
   glyphs.Add(new GlyphEntry(((FontFile3)font).GetCharMap().GetGlyph(shaped.Text()[i]), (ulong)shaped.Clusters()[i]));
  }
  Initialize(font);
 }
 private void Initialize ( FontFile2 font )
 {
  this.font = font;
  isEnabled = false;
  IsLocked(false);
  Spacing((ushort)0);
  Offset((ushort)0);
 }
 public System.Collections.Generic.List<GlyphEntry> Glyphs ( )
 {
  return glyphs;
 }
 public GlyphEntry GlyphAt ( int index )
 {
  return glyphs[index];
 }
 public int GlyphCount ( )
 {
  return glyphs.Count;
 }
 /// <summary>
 /// Swapping reorders glyphs in place but leaves text unchanged, so glyph order can diverge from
 /// character order.
 /// </summary>
 public void SwapGlyphs ( int first, int second )
 {
  GlyphEntry entry = glyphs[first];
  glyphs[first] = glyphs[second];
  glyphs[second] = entry;
 }
 public string Text ( )
 {
  return text;
 }
 public bool IsEnabled ( )
 {
  return isEnabled;
 }
 public void IsEnabled ( bool value )
 {
  isEnabled = value;
 }
 public bool IsLocked ( )
 {
  return isLocked;
 }
 public void IsLocked ( bool value )
 {
  isLocked = value;
 }
 public ushort Spacing ( )
 {
  return spacing;
 }
 public void Spacing ( ushort value )
 {
  spacing = value;
 }
 public ushort Offset ( )
 {
  return offset;
 }
 public void Offset ( ushort value )
 {
  offset = value;
 }
 public FontFile2 Font ( )
 {
  return font;
 }
 public GlyphIndexTable Layout ( )
 {
  return layout;
 }
 public void Layout ( GlyphIndexTable value )
 {
  layout = value;
 }
}
