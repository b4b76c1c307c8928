/// <summary>
/// The graphics and text state that a content stream has set so far, so that a setting equal to
/// the current one is not written again. Starts at the initial state of a PDF page.
/// </summary>
internal sealed class GraphicsState
{
    /// <summary>
    /// The transform has no setter, so the matrix that GetTransform returns is the only way to
    /// reach it. For that reason Clone gives each copy its own matrix.
    /// </summary>
    private AffineMatrix2 transform = new AffineMatrix2();
    private PaintColor strokePaint;
    private PaintColor fillPaint;
    private Color2 strokeColor;
    private Color2 fillColor;
    /// <summary>
    /// Both alphas and the line width start at 1, the PDF initial values, so a stream that never
    /// changes them has nothing to write for them.
    /// </summary>
    private float strokeAlpha = 1f;
    private float fillAlpha = 1f;
    private float lineWidth = 1f;
    /// <summary>
    /// No font is set at the start and the size is 0, so any font a stream selects differs from the
    /// stored one.
    /// </summary>
    private StyledFontBase font;
    private float fontSize;
    private int renderingIntent;
    private float characterSpacing;
    private float wordSpacing;
    /// <summary>
    /// The integer modes and styles start at 0. In PDF numbering that is fill for text rendering,
    /// butt for line cap and miter for line join.
    /// </summary>
    private int textRenderingMode;
    private int lineCapStyle;
    private int lineJoinStyle;
    /// <summary>
    /// A miter limit of 10 and a horizontal scale of 100 per cent are the PDF initial values.
    /// </summary>
    private float miterLimit = 10f;
    private float horizontalScale = 100f;

    /// <summary>
    /// MemberwiseClone copies each field as it stands, so the copy shares the paints, colours and
    /// font. Only the transform is duplicated, so a change made through one state's matrix does not
    /// show in the other.
    /// </summary>
    internal GraphicsState Clone()
    {
        GraphicsState copy = (GraphicsState)MemberwiseClone();
        copy.transform = transform.Clone();
        return copy;
    }

    /// <summary>
    /// The accessors neither check nor convert: a setter stores exactly what it is given. Deciding
    /// whether a value equals the current one is left to the caller.
    /// </summary>
    internal AffineMatrix2 GetTransform() { return transform; }
    internal PaintColor GetStrokePaint() { return strokePaint; }
    internal void SetStrokePaint(PaintColor value) { strokePaint = value; }
    internal PaintColor GetFillPaint() { return fillPaint; }
    internal void SetFillPaint(PaintColor value) { fillPaint = value; }
    internal Color2 GetStrokeColor() { return strokeColor; }
    internal void SetStrokeColor(Color2 value) { strokeColor = value; }
    internal Color2 GetFillColor() { return fillColor; }
    internal void SetFillColor(Color2 value) { fillColor = value; }
    internal float GetStrokeAlpha() { return strokeAlpha; }
    internal void SetStrokeAlpha(float value) { strokeAlpha = value; }
    internal float GetFillAlpha() { return fillAlpha; }
    internal void SetFillAlpha(float value) { fillAlpha = value; }
    internal float GetLineWidth() { return lineWidth; }
    internal void SetLineWidth(float value) { lineWidth = value; }
    internal StyledFontBase GetFont() { return font; }
    internal void SetFont(StyledFontBase value) { font = value; }
    internal float GetFontSize() { return fontSize; }
    internal void SetFontSize(float value) { fontSize = value; }
    internal int GetRenderingIntent() { return renderingIntent; }
    internal void SetRenderingIntent(int value) { renderingIntent = value; }
    internal float GetCharacterSpacing() { return characterSpacing; }
    internal void SetCharacterSpacing(float value) { characterSpacing = value; }
    internal float GetWordSpacing() { return wordSpacing; }
    internal void SetWordSpacing(float value) { wordSpacing = value; }
    internal int GetTextRenderingMode() { return textRenderingMode; }
    internal void SetTextRenderingMode(int value) { textRenderingMode = value; }
    internal int GetLineCapStyle() { return lineCapStyle; }
    internal void SetLineCapStyle(int value) { lineCapStyle = value; }
    internal int GetLineJoinStyle() { return lineJoinStyle; }
    internal void SetLineJoinStyle(int value) { lineJoinStyle = value; }
    internal float GetMiterLimit() { return miterLimit; }
    internal void SetMiterLimit(float value) { miterLimit = value; }
    internal float GetHorizontalScale() { return horizontalScale; }
    internal void SetHorizontalScale(float value) { horizontalScale = value; }
}
