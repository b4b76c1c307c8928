/// <summary>
/// Takes coordinate pairs and matrices; the Emit without arguments returns a GlyphBody.
/// </summary>
internal interface ILayoutSink {
	void Emit(double x, double y);
	void Emit(AffineMatrix matrix);
	GlyphBody Emit();
}
