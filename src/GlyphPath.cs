/*
 * A tree of vector shapes: a GlyphPath holds BezierSegment children and nested GlyphPath children
 * through its ShapeContainer base, along with the stroke, font source, transform, fill mode and
 * clip region used to draw them. Static factories build paths from points, rectangles, lines and
 * text; text becomes one child path per visible character, each placed by its own transform.
 * Render walks the tree depth-first with a visitor, and Clone copies segments and nested paths.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

[Serializable]
internal sealed class GlyphPath : ShapeContainer, IVisitable
{
	private StrokeStyle brush;

	private FontSource2 fontSource;

	private GlyphPath parentShape;

	private AffineMatrix2 transform;

	private FillMode fillMode;

	private ClipRegion clipRegion;

	public GlyphPath()
	{
	}

	public GlyphPath(StrokeStyle brush)
	{
		this.brush = brush;
	}

	public StrokeStyle GetBrush()
	{
		return this.brush;
	}

	public void SetBrush(StrokeStyle brush)
	{
		this.brush = brush;
	}

	public FontSource2 GetFontSource()
	{
		return this.fontSource;
	}

	public void SetFontSource(FontSource2 fontSource)
	{
		this.fontSource = fontSource;
	}

	public GlyphPath GetParentGroup()
	{
		return this.parentShape;
	}

	public void SetParentShape(GlyphPath parentShape)
	{
		this.parentShape = parentShape;
	}

	public AffineMatrix2 GetTransform()
	{
		return this.transform;
	}

	public void SetTransform(AffineMatrix2 transform)
	{
		this.transform = transform;
	}

	public FillMode GetFillMode()
	{
		return this.fillMode;
	}

	public void SetFillMode(FillMode fillMode)
	{
		this.fillMode = fillMode;
	}

	/// <summary>
	/// Empty paths report false; otherwise it checks only the last child, following nested
	/// GlyphPaths down, and any other child type gives false.
	/// </summary>
	public bool IsLastSegmentClosed()
	{
		bool result;
		if (this.GetChildCount() == 0)
		{
			result = false;
		}
		else
		{
			ContentNode last = this[this.GetChildCount() - 1];
			BezierSegment segment = last as BezierSegment;
			if (segment != null)
			{
				result = segment.IsClosed();
			}
			else
			{
				GlyphPath path = last as GlyphPath;
				result = (path != null && path.IsLastSegmentClosed());
			}
		}
		return result;
	}

	public ClipRegion GetClipRegion()
	{
		return this.clipRegion;
	}

	public void SetClipRegion(ClipRegion clipRegion)
	{
		this.clipRegion = clipRegion;
	}

	public override void Render(ElementVisitor visitor)
	{
		// The visitor gets Enter before any child is visited and Leave after all of them, so it
		// can push and pop this path's state around its children.
		visitor.Enter(this);
		base.Render(visitor);
		visitor.Leave(this);
	}

	public static GlyphPath CreateFromPoints(PointF[] points, bool closed)
	{
		GlyphPath result = new GlyphPath();
		result.AddChild((ContentNode) BezierSegment.FromPoints(points, closed));
		return result;
	}

	public static GlyphPath CreateFromRectangle(RectangleF rectangle)
	{
		GlyphPath result = new GlyphPath();
		result.AddChild((ContentNode) BezierSegment.FromRectangle(rectangle));
		return result;
	}

	public static GlyphPath CreateFromRectangleWithBrush(RectangleF rectangle, StrokeStyle brush)
	{
		GlyphPath path = GlyphPath.CreateFromRectangle(rectangle);
		path.SetBrush(brush);
		return path;
	}

	public static GlyphPath CreateFromLine(PointF start, PointF end)
	{
		GlyphPath result = new GlyphPath();
		result.AddChild((ContentNode) BezierSegment.FromLine(start, end));
		return result;
	}

	public static GlyphPath CreateFromPointWithBrush(PointF point, StrokeStyle brush)
	{
		// Builds a 2×2 square centred on the point; for (5,5) the rectangle is (4,4,2,2).
		GlyphPath path = GlyphPath.CreateFromRectangle(new RectangleF(point.X - 1f, point.Y - 1f, 2f, 2f));
		path.SetBrush(brush);
		return path;
	}

	public static GlyphPath CreateFromBounds(TextBlock2 block)
	{
		return GlyphPath.CreateFromTextDefault(block.GetText(), block.GetContainer());
	}

	public static GlyphPath CreateFromText(string text, FontInfo font, FontSource2 fontSource, StrokeStyle brush)
	{
		// For a font size of 10240, scale is 0.5.
		float scale = (float) font.GetSize() / 20480f;
		if (brush != null && !brush.GetWidth().Equals(1f))
		{
			// The caller's brush is left as it is.
			brush = brush.Clone();
			brush.SetWidth(brush.GetWidth() / scale);
		}
		FontMetrics2 metrics = font.GetMetrics();
		CharacterCodeEncoder encoder = new CharacterCodeEncoder(metrics, false);
		string chars = text;
		// Every character is looked up once first so that GetGlyphs then holds a factory for each
		// one the second loop needs.
		for (int index = 0; index < chars.Length; index++)
		{
			char ch = chars[index];
			encoder.GetGlyphIndex(ch);
		}
		IDictionary<int, GlyphFactory> glyphs = encoder.GetGlyphs();
		GlyphPath path = new GlyphPath();
		float x = 0f;
		chars = text;
		for (int index = 0; index < chars.Length; index++)
		{
			char c = chars[index];
			// Spaces get no child path but still advance x below.
			if (c != ' ')
			{
				int key = encoder.GetGlyphIndex(c);
				GlyphPath glyph = glyphs[key].CreatePath();
				glyph.SetFontSource(fontSource);
				glyph.SetBrush(brush);
				glyph.SetTransform(new AffineMatrix2());
				glyph.GetTransform().ScaleWithOrder(scale, scale, MatrixOrder.Prepend);
				// Both operations are prepended, so a glyph point is translated before it is
				// scaled: with scale 0.5 and x 0, the point (100,0) maps to (50,10240).
				glyph.GetTransform().TranslateWithOrder(x, 20480f, MatrixOrder.Prepend);
				path.AddChild(glyph);
			}
			// The advance is computed for every character, spaces included, from the character's
			// glyph height and the font height.
			x += UnitConverter.PointsToRoundedTwentieths((double) (metrics.GetCharMap().GetGlyph(c).Height() * 1024 / metrics.GetHeight()));
		}
		path.SetFontSource(fontSource);
		path.SetBrush(brush);
		return path;
	}

	public static GlyphPath CreateFromTextDefault(string text, FontInfo font)
	{
		return GlyphPath.CreateFromText(text, font, null, null);
	}

	/// <summary>
	/// Every child is cast to BezierSegment, so this needs a path whose direct children are all
	/// segments.
	/// </summary>
	public void ApplyTransform(AffineMatrix2 matrix)
	{
		for (int index = 0; index < this.GetChildCount(); index++)
		{
			((BezierSegment) this[index]).Transform(matrix);
		}
	}

	public GlyphPath Clone()
	{
		// Brush, font source, parent and transform are shared by reference with the original
		// rather than copied, while segments and nested paths are cloned.
		GlyphPath copy = new GlyphPath();
		copy.brush = this.brush;
		copy.fontSource = this.fontSource;
		copy.parentShape = this.parentShape;
		copy.transform = this.transform;
		copy.SetFillMode(this.fillMode);
		for (int index = 0; index < this.GetChildCount(); index++)
		{
			BezierSegment segment = this[index] as BezierSegment;
			if (segment != null)
			{
				copy.AddChild((ContentNode) segment.Clone());
			}
			else
			{
				GlyphPath path = this[index] as GlyphPath;
				if (path != null)
				{
					copy.AddChild(path.Clone());
				}
			}
		}
		return copy;
	}
}
