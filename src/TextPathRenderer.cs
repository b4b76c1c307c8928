/*
 * Builds a single winding-filled outline path for a text block, one glyph at a time. The base
 * class calls DrawCharacterAt or AdvanceCharacter for each character, and each takes a glyph path
 * from the layout or from the encoder. PlaceGlyph scales, shears and moves that path to the pen
 * position, it is appended to outline, and Advance moves the pen right. GetPath returns the
 * accumulated result.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

internal sealed class TextPathRenderer : TextRendererBase
{
	private readonly GlyphPath outline;
	private readonly FontSource2 fontSource;
	private readonly StrokeStyle brush;
	private readonly FontInfo font;
	private readonly CharacterCodeEncoder encoder;
	private readonly IDictionary<int, GlyphFactory> glyphs;
	private PointF position;
	private readonly float baselineShift;
	private readonly bool simulateStyles;
	private readonly float designUnits;
	private readonly float unitScale;

	public TextPathRenderer(TextBlock2 text, CharacterCodeEncoder encoder, bool simulateStyles = false)
		: base(text)
	{
		this.position = text.GetAnchorPoint();
		this.baselineShift = text.GetLocation().Y - this.position.Y;
		this.font = text.GetContainer();
		this.fontSource = text.GetStartNode();
		this.brush = text.GetEndNode();
		this.encoder = encoder;
		// glyphs is filled only for proportional fonts, and the encoder-glyph paths below depend
		// on it.
		if (!this.font.GetMetrics().IsFixedPitch())
		{
			this.glyphs = this.encoder.GetGlyphs();
		}
		this.simulateStyles = simulateStyles;
		// Layout outlines are measured in units of ten times the metric height, and unitScale maps
		// them to the font size.
		this.designUnits = this.font.GetMetrics().GetHeight() * 10f;
		this.unitScale = this.font.GetSize() / this.designUnits;
		GlyphPath paths = new GlyphPath();
		paths.SetFillMode(FillMode.Winding);
		paths.SetFontSource(this.fontSource);
		paths.SetBrush(this.brush);
		this.outline = paths;
	}

	protected override void DrawCharacterAt(int index, int glyphIndex)
	{
		char c = (!string.IsNullOrEmpty(this.GetText()) ? this.GetText()[index] : '\0');
		PathStreamCodec glyph = this.GetGlyphLayout().TryGetGlyphEntry(glyphIndex);
		bool hasOutline = glyph != null && glyph.GetFigures() != null;
		// A space with no layout outline gets no path but still advances the pen.
		GlyphPath path = hasOutline ? glyph.GetFigures().Clone() : (c != ' ' ? this.glyphs[this.encoder.GetUnicodeAt(c)].CreatePath() : null);
		if (path != null)
		{
			this.PlaceGlyph(path, hasOutline, glyphIndex);
			this.outline.AppendContainer(path);
		}
		this.Advance(glyphIndex, c);
	}

	private void Advance(int glyphIndex, char c)
	{
		float e = glyphIndex != -1 ? GetGlyphLayout().TryGetGlyphAdvance(glyphIndex) : -1F;
		// An advance of -1 means the layout gave none, so the font's own advance for c is used
		// instead. Simulated bold adds 2% of the font size, for example 0.24 at size 12.
		e = !e.Equals(-1F) ? e : this.font.GetAdvanceOf(c);
		float s = this.simulateStyles && (font.GetStyle() & FontStyle.Bold) == FontStyle.Bold ? 0.02f * this.font.GetSize() : 0;
		this.position = new PointF(this.position.X + e + s, this.position.Y);
	}

	protected override void AdvanceCharacter(int index)
	{
		char c = this.GetText()[index];
		if (c != ' ')
		{
			GlyphPath path = this.glyphs[this.encoder.GetUnicodeAt(c)].CreatePath();
			this.PlaceGlyph(path, false, 0);
			this.outline.AppendContainer(path);
		}
		this.Advance(-1, c);
	}

	private void PlaceGlyph(GlyphPath path, bool hasOutline, int glyphIndex)
	{
		// Encoder-made paths drop their last child when they have more than one.
		if (!hasOutline && path.GetChildCount() > 1)
		{
			path.RemoveChild(path[path.GetChildCount() - 1]);
		}
		AffineMatrix2 i = new AffineMatrix2();
		float r = hasOutline ? designUnits : 20480f;
		// Encoder paths use 20480 units, so at size 12 the scale is 12/20480 and the r shift
		// becomes 12 after scaling.
		float s = hasOutline ? unitScale : font.GetSize() / r;
		float e = 0;

		// Prepended steps run first on each point: shift down by r, then scale, then shear x by
		// −π/9 ≈ −0.349 per unit of y. e = baselineShift·tan(−π/9) ≈ −0.364·baselineShift is later
		// subtracted from x.
		if (simulateStyles && (font.GetStyle() & FontStyle.Italic) == FontStyle.Italic)
		{
			i.MultiplyWithOrder(new AffineMatrix2(1, 0, (float)(-Math.PI / 9), 1, 0, 0), MatrixOrder.Prepend);
			e = (float)(baselineShift * Math.Tan((float)(-Math.PI / 9)));
		}

		i.ScaleWithOrder(s, s, MatrixOrder.Prepend);
		i.TranslateWithOrder(0f, r, MatrixOrder.Prepend);
		if (hasOutline)
		{
			i.TranslateWithOrder(position.X - e + GetGlyphLayout().GetHorizontalOffSet(glyphIndex), position.Y - GetGlyphLayout().GetVerticalOffSet(glyphIndex), MatrixOrder.Append);
		}
		else if (!(this.font.GetAscent() - this.font.GetSize()).Equals(0f))
		{
			i.TranslateWithOrder(position.X - e, position.Y + this.font.GetAscent() - this.font.GetSize(), MatrixOrder.Append);
		}
		path.ApplyTransform(i);
	}

	public GlyphPath GetPath()
	{
		return this.outline;
	}
}
