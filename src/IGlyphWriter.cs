/// <summary>
/// Writes an int code or a string of text into a GlyphRun.
/// </summary>
internal interface IGlyphWriter {
	void Write(int code, GlyphRun run);
	void Write(string text, GlyphRun run);
}
