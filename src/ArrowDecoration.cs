/*
 * Holds the arrow settings shared by line decorations: a start shape, an end shape and one style,
 * each with a get and set pair. Subclasses implement ApplyPen and Clone, and a Clone can call
 * CopyTo to carry all three settings onto the new object. GetLineCap turns the style into a GDI+
 * line cap.
 */
using System;
using System.Drawing.Drawing2D;

internal abstract class ArrowDecoration
{
	private ArrowShape startArrow;

	private ArrowStyle arrowStyle;

	private ArrowShape endArrow;

	public abstract void ApplyPen(StrokeStyle pen);

	public abstract ArrowDecoration Clone();

	protected ArrowDecoration()
	{
	}

	protected void CopyTo(ArrowDecoration target)
	{
		target.SetStartArrow(this.GetStartArrow());
		target.SetEndArrow(this.GetEndArrow());
		target.SetArrowStyle(this.GetArrowStyle());
	}

	/// <summary>
	/// Triangle, Stealth and Open all map to ArrowAnchor, and a style outside the listed cases
	/// throws ArgumentOutOfRangeException.
	/// </summary>
	protected LineCap GetLineCap()
	{
		LineCap result;
		switch (this.GetArrowStyle())
		{
		case ArrowStyle.None:
			result = LineCap.Flat;
			break;
		case ArrowStyle.Diamond:
			result = LineCap.DiamondAnchor;
			break;
		case ArrowStyle.Oval:
			result = LineCap.RoundAnchor;
			break;
		case ArrowStyle.Triangle:
		case ArrowStyle.Stealth:
		case ArrowStyle.Open:
			result = LineCap.ArrowAnchor;
			break;
		default:
			throw new ArgumentOutOfRangeException();
		}
		return result;
	}

	public ArrowShape GetStartArrow()
	{
		return this.startArrow;
	}

	public void SetStartArrow(ArrowShape arrow)
	{
		this.startArrow = arrow;
	}

	public ArrowShape GetEndArrow()
	{
		return this.endArrow;
	}

	public void SetEndArrow(ArrowShape arrow)
	{
		this.endArrow = arrow;
	}

	public ArrowStyle GetArrowStyle()
	{
		return this.arrowStyle;
	}

	public void SetArrowStyle(ArrowStyle style)
	{
		this.arrowStyle = style;
	}
}
