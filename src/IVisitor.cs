/// <summary>
/// Implementers receive glyph ranges one call at a time through Accept.
/// </summary>
internal interface IVisitor {
	void Accept(GlyphRange range);
}
