using System.Drawing;

/// <summary>
/// A mutable point with a caption; the fields are public.
/// </summary>
internal sealed class LabeledPoint
{
	public PointF Position;
	public string Caption;

	public LabeledPoint() { }
}
