/*
 * A visitor that multiplies the geometry in a content tree by one factor, changing it in place.
 * ApplyScale or ApplyRatio stores the factor, then calls Render on the node, which dispatches back
 * into the Enter overloads. Each overload rewrites the points, sizes, rectangles, transforms or
 * brushes of its element and hands nested paths, clip paths and groups back to Render so they are
 * scaled too. CanEnter returns true for state containers, so traversal continues through them.
 * Font sizes change only while scale strokes is on, and the visitor scales each font at most once
 * over its lifetime.
 */
using System.Collections.Generic;

using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;
using System.Xml.XPath;

internal sealed class ScalingVisitor : ElementVisitor
{
	private float GetScale() 
	{
		return this.scale;
	}

	
	private void SetScale(float value)
	{
		this.scale = value;
	}

	
	/// <summary>
	/// No-op, so box sizes keep their values.
	/// </summary>
	public override void Enter(BoxSize element)
	{
	}

	
	/// <summary>
	/// No-op, so Bezier segments keep their coordinates.
	/// </summary>
	public override void Enter(BezierSegment element)
	{
	}

	
	/// <summary>
	/// The factor is to divided by from, each converted through int and divided as doubles: from 96
	/// to 144 gives 1.5. A from of zero yields infinity or NaN rather than an exception.
	/// </summary>
	public void ApplyRatio(ContentNode node, Dimension from, Dimension to)
	{
		this.ApplyScale(node, (double)(int)to / (double)(int)from);
	}

	
	/// <summary>
	/// The factor is narrowed to float and stored before the walk because every Enter method reads
	/// it. Until the first call it is zero, which would collapse all geometry.
	/// </summary>
	public void ApplyScale(ContentNode node, double factor)
	{
		this.SetScale((float)factor);
		node.Render(this);
	}

	
	/// <summary>
	/// The link is replaced by a new ClipRegion, the transform is changed in place, and the clip
	/// path is walked recursively.
	/// </summary>
	public override void Enter(AppearanceStream element)
	{
		if (element.GetTransform() != null)
		{
			this.Scale(element.GetTransform());
		}
		if (element.GetLink() != null)
		{
			element.SetLink(this.Scale(element.GetLink()));
		}
		if (element.GetClipPath() != null)
		{
			element.GetClipPath().Render(this);
		}
	}

	
	/// <summary>
	/// Each of the four components is multiplied: (10, 20, 30, 40) at factor 2 becomes (20, 40, 60,
	/// 80).
	/// </summary>
	public RectangleF ScaleRectangle(RectangleF rect)
	{
		return new RectangleF(rect.X * this.GetScale(), rect.Y * this.GetScale(), rect.Width * this.GetScale(), rect.Height * this.GetScale());
	}

	
	public override void Enter(TextBlock2 element)
	{
		if (element.GetLineStyle() != null)
		{
			element.GetLineStyle().Render(this);
		}
		if (element.GetFillStyle() != null)
		{
			this.Scale(element.GetFillStyle());
		}
		if (element.GetContainer() != null)
		{
			this.Scale(element.GetContainer());
		}
		element.SetLocation(this.Scale(element.GetLocation()));
		element.SetSize(this.Scale(element.GetSize()));
	}

	
	public override void Enter(GlyphPath element)
	{
		if (element.GetTransform() != null)
		{
			this.Scale(element.GetTransform());
		}
		if (element.GetBrush() != null)
		{
			this.Scale(element.GetBrush());
		}
		if (element.GetFontSource() != null)
		{
			this.Scale(element.GetFontSource());
		}
		if (element.GetParentGroup() != null)
		{
			element.GetParentGroup().Render(this);
		}
	}

	
	/// <summary>
	/// PointF is a value type, so each scaled copy must be written back through the indexer, or the
	/// list would stay unchanged.
	/// </summary>
	public override void Enter(Polyline element)
	{
		for (int i = 0; i < element.GetPoints().Count; i++)
		{
			element.GetPoints()[i] = this.Scale(element.GetPoints()[i]);
		}
	}

	
	/// <summary>
	/// A new control-point set is filled with scaled copies of all four points and then assigned,
	/// because the points cannot be edited where they sit.
	/// </summary>
	public override void Enter(QuadPath element)
	{
		ControlPointSet quad = default(ControlPointSet);
		quad.SetControlPoint1(this.Scale(element.GetQuad().GetControlPoint1()));
		quad.SetControlPoint2(this.Scale(element.GetQuad().GetControlPoint2()));
		quad.SetEndPoint(this.Scale(element.GetQuad().GetEndPoint()));
		quad.SetStartPoint(this.Scale(element.GetQuad().GetStartPoint()));
		element.SetQuad(quad);
	}

	
	public override void Enter(ImageTile element)
	{
		if (element.GetLink() != null)
		{
			element.SetLink(this.Scale(element.GetLink()));
		}
		element.SetLocation(this.Scale(element.GetLocation()));
		element.SetSize(this.Scale(element.GetSize()));
	}

	
	public override void Enter(LineElement element)
	{
		element.SetLocation(this.Scale(element.GetLocation()));
	}

	
	public override void Enter(LabeledPoint2 element)
	{
		element.SetLocation(this.Scale(element.GetLocation()));
	}

	
	public override void Enter(ResourceEntry4 element)
	{
		element.SetRectangle(this.ScaleRectangle(element.GetRectangle()));
	}

	
	public override void Enter(CheckBoxData element)
	{
		element.SetRectangle(this.ScaleRectangle(element.GetRectangle()));
		// The scalar size is multiplied by the factor together with the rectangle.
		element.SetSize(element.GetSize() * this.GetScale());
	}

	
	public override void Enter(ArcOperation element)
	{
		element.SetRectangle(this.ScaleRectangle(element.GetRectangle()));
	}

	
	public override bool CanEnter(StateContainer element)
	{
		return true;
	}

	
	private ClipRegion Scale(ClipRegion region)
	{
		return new ClipRegion(this.ScaleRectangle(region.GetBounds()), region.GetTarget());
	}

	
	/// <summary>
	/// Append applies the factor after the existing transform and Prepend applies its inverse
	/// before it, so the matrix keeps working in scaled coordinates. At factor 2, a translation by
	/// (5, 5) becomes (10, 10), while a pure rotation is unchanged.
	/// </summary>
	private void Scale(AffineMatrix2 matrix)
	{
		matrix.ScaleWithOrder(this.GetScale(), this.GetScale(), MatrixOrder.Append);
		matrix.ScaleWithOrder((float)(1.0 / (double)this.GetScale()), (float)(1.0 / (double)this.GetScale()), MatrixOrder.Prepend);
	}

	
	/// <summary>
	/// The dictionary is never cleared, so a font shared by several elements, or already seen in an
	/// earlier ApplyScale, is not scaled again. The font is recorded even when scaleStrokes is off.
	/// </summary>
	private void Scale(FontInfo font)
	{
		if (this.scaledFonts.ContainsKey(font))
		{
			return;
		}
		this.scaledFonts.Add(font, font);
		if (this.scaleStrokes)
		{
			font.SetSize(font.GetSize() * this.GetScale());
		}
	}

	
	/// <summary>
	/// Only WrappedBrush instances are touched. The casts assume that the brush type from GetFont
	/// matches the concrete class, and other brush types get only their transform scaled.
	/// </summary>
	private void Scale(FontSource2 source)
	{
		WrappedBrush wrapped = source as WrappedBrush;
		if (wrapped == null)
		{
			return;
		}
		this.Scale(wrapped.GetTransform());
		switch (source.GetFont())
		{
			case BrushType.LinearGradient:
			{
				LinearGradientShading linear = (LinearGradientShading)source;
				linear.SetViewbox(this.ScaleRectangle(linear.GetViewbox()));
				break;
			}
			case BrushType.PathGradient:
			{
				PathGradientBrush2 path = (PathGradientBrush2)source;
				path.SetCenter(this.Scale(path.GetCenter()));
				path.GetPath().Render(this);
				break;
			}
		}
	}

	
	/// <summary>
	/// The width is scaled whether or not scaleStrokes is set.
	/// </summary>
	private void Scale(StrokeStyle stroke)
	{
		stroke.SetWidth(stroke.GetWidth() * this.GetScale());
	}

	
	private PointF Scale(PointF point)
	{
		return new PointF(point.X * this.GetScale(), point.Y * this.GetScale());
	}

	
	private SizeF Scale(SizeF size)
	{
		return new SizeF(size.Width * this.GetScale(), size.Height * this.GetScale());
	}

	
	public bool GetScaleStrokes()
	{
		return this.scaleStrokes;
	}

	
	public void SetScaleStrokes(bool value)
	{
		this.scaleStrokes = value;
	}

	/// <summary>
	/// Off by default, and it gates only the scaling of font sizes.
	/// </summary>
	private bool scaleStrokes;

	private float scale;

	private Dictionary<FontInfo, FontInfo> scaledFonts = new Dictionary<FontInfo, FontInfo>();
}
