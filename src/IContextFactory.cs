/// <summary>
/// Creates an ILayoutSink for the given GlyphBody.
/// </summary>
internal interface IContextFactory {
	ILayoutSink CreateContext(GlyphBody body);
}
