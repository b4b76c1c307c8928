/// <summary>
/// Horizontal metrics per glyph index, as the glyph table builder needs them for its bounds.
/// </summary>
internal interface GlyphMetrics
{
  ushort GetAdvanceWidth(int glyphIndex);

  short GetLeftSideBearing(int glyphIndex);
}
