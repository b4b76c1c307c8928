internal interface IPathDrawer {
	void Draw(agu target, int index);
	void Draw(agu target, int index, AffineMatrix transform);
	void Draw(agu target, CodePoint codePoint);
	void Draw(agu target, CodePoint codePoint, AffineMatrix transform);
	void Draw(agu target, CodePoint codePoint, LayerItem layer, AffineMatrix transform);
	void DrawOverlay(agu target, CodePoint codePoint, LayerItem layer, AffineMatrix transform);
}
