using System.Drawing;

/// <summary>
/// A mutable point with a text; the fields are public.
/// </summary>
internal sealed class LabeledPoint
{
	public PointF Position;
	public string Text;

	public LabeledPoint() { }
}
