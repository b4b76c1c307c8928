/// <summary>
/// Draws into a FontBase target the glyph picked by index or code point, with an optional transform
/// or layer; DrawOverlay takes every argument.
/// </summary>
internal interface IPathDrawer {
	void Draw(FontBase target, int index);
	void Draw(FontBase target, int index, AffineMatrix transform);
	void Draw(FontBase target, CodePoint codePoint);
	void Draw(FontBase target, CodePoint codePoint, AffineMatrix transform);
	void Draw(FontBase target, CodePoint codePoint, LayerItem layer, AffineMatrix transform);
	void DrawOverlay(FontBase target, CodePoint codePoint, LayerItem layer, AffineMatrix transform);
}
