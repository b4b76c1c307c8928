/// <summary>
/// Builds a glyph writer from the layout state that is passed in.
/// </summary>
internal interface IWriterFactory {
	IGlyphWriter CreateWriter(LayoutState state);
}
