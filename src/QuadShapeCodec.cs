/*
 * Stores and restores QuadPath nodes under one element name. The mode and the four points each go
 * under their own key, and reading rebuilds the path from the same keys.
 */
using System.Drawing;

internal sealed class QuadShapeCodec : ElementSerializer
{
	public QuadShapeCodec()
	{
	}

	protected override string ElementName()
	{
		return StringTable.Lookup(-823215187);
	}

	public override bool CanHandle(ContentNode node)
	{
		return node is QuadPath;
	}

	/// <summary>
	/// Expects a node that CanHandle accepted; for any other node the as-cast gives null. The order
	/// written is mode, start, first control, second control, end.
	/// </summary>
	protected override void WriteProperties(ContentNode node, CodecWriter writer)
	{
		QuadPath quad = node as QuadPath;
		writer.Output().Write(StringTable.Lookup(-823215200), quad.GetMode());
		writer.Output().Write(StringTable.Lookup(-823305207), quad.GetQuad().GetStartPoint());
		writer.Output().Write(StringTable.Lookup(-823216045), quad.GetQuad().GetControlPoint1());
		writer.Output().Write(StringTable.Lookup(-823216001), quad.GetQuad().GetControlPoint2());
		writer.Output().Write(StringTable.Lookup(-823305160), quad.GetQuad().GetEndPoint());
	}

	/// <summary>
	/// A missing mode returns null. If the mode is present but any of the four points is missing,
	/// the shape gets the mode only. Keys match those WriteProperties writes.
	/// </summary>
	protected override ContentNode ReadProperties(ContentReader reader)
	{
		Color2 mode;
		if (reader.TryGetHandle(StringTable.Lookup(-823215200), out mode))
		{
			PointF first, second, third, fourth;
			// The && chain stops at the first missing point, so the keys after it are not read.
			if (reader.TryGetPointF(StringTable.Lookup(-823305207), out first)
				&& reader.TryGetPointF(StringTable.Lookup(-823216045), out second)
				&& reader.TryGetPointF(StringTable.Lookup(-823216001), out third)
				&& reader.TryGetPointF(StringTable.Lookup(-823305160), out fourth))
			{
				// Starts from three empty points and then sets all four, so each read point lands
				// in its own place.
				ControlPointSet points = new ControlPointSet(PointF.Empty, PointF.Empty, PointF.Empty);
				points.SetStartPoint(first);
				points.SetControlPoint1(second);
				points.SetControlPoint2(third);
				points.SetEndPoint(fourth);
				return new QuadPath(points, mode);
			}
			return new QuadPath(mode);
		}
		return null;
	}
}
