using System.Drawing;

/// <summary>
/// A colour source that a render node passes its work to: it takes the settings of another
/// target, copies itself, and gives the colour for a shape's bounds and transform.
/// </summary>
internal interface IRenderTarget
{
    void Assign(IRenderTarget source);

    IRenderTarget Clone();

    Color2 GetColor(RectangleF bounds, AffineMatrix2 transform);
}
