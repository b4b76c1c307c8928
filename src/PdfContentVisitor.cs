using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;

/// <summary>
/// Writes the content stream of one page from its scene: groups become saved graphics states
/// with their transform, clip and opacity; paths are filled (solid colours directly, other brushes
/// through patterns) and stroked with their solid colours; text is shown in embedded fonts;
/// images become image objects drawn into their rectangle; form fields go into the form. The
/// page's y axis points down, as in the scene.
/// </summary>
internal sealed class PdfContentVisitor : ElementVisitor
{
    private readonly DocumentContext3 context;
    private readonly ContentStreamBuilder builder;
    private readonly ContentStateWriter state;
    private readonly Stack<PathRecorder> paths = new Stack<PathRecorder>();
    private readonly Stack<float> opacities = new Stack<float>();
    private readonly PdfDocumentWriter document;
    private readonly ParentContext page;
    private readonly List<KeyValuePair<LabeledPoint2, float>> outlineMarkers = new List<KeyValuePair<LabeledPoint2, float>>();

    internal PdfContentVisitor(PdfDocumentWriter document, ContentStreamBuilder builder, ParentContext page)
    {
        this.document = document;
        this.page = page;
        context = document.GetContext();
        this.builder = builder;
        state = context.GetStateWriter();
        opacities.Push(1f);
    }

    public override void Enter(BoxSize page)
    {
        context.SetPageSize(new SizeF(page.GetWidth(), page.GetHeight()));
        state.ResetState();
        state.SaveState(builder);
        state.ApplyTransform(new AffineMatrix2(1f, 0f, 0f, -1f, 0f, page.GetHeight()), builder);
    }

    public override void Leave(BoxSize page)
    {
        state.RestoreState(builder);
    }

    public override void Enter(AppearanceStream canvas)
    {
        state.SaveState(builder);
        opacities.Push(opacities.Peek() * System.Math.Max(0f, System.Math.Min(1f, canvas.GetOpacity())));
        ApplyTransformAndClip(canvas.GetTransform(), canvas.GetClipPath());
    }

    public override void Leave(AppearanceStream canvas)
    {
        opacities.Pop();
        state.RestoreState(builder);
    }

    public override void Enter(GlyphPath glyphPath)
    {
        paths.Push(new PathRecorder(false));
        paths.Peek().Enter(glyphPath);
    }

    /// <summary>
    /// Fills, then strokes, the figures collected for the path, in one painting operator.
    /// </summary>
    public override void Leave(GlyphPath glyphPath)
    {
        using (PathRecorder recorder = paths.Pop())
        {
            recorder.Leave(glyphPath);
            GraphicsPath outline = recorder.GetPath();
            if (outline.PointCount == 0)
                return;
            bool fill = CanFill(glyphPath.GetFontSource());
            bool stroke = CanStroke(glyphPath.GetBrush());
            if (!fill && !stroke)
                return;
            state.SaveState(builder);
            ApplyTransformAndClip(glyphPath.GetTransform(), glyphPath.GetParentGroup());
            if (fill)
                SetFill(glyphPath.GetFontSource());
            if (stroke)
                SetStroke(glyphPath.GetBrush());
            WritePath(outline);
            bool evenOdd = outline.FillMode == FillMode.Alternate;
            if (fill && stroke)
                builder.WriteLine(evenOdd ? "B*" : "B");
            else if (fill)
                builder.WriteLine(evenOdd ? "f*" : "f");
            else
                builder.WriteLine("S");
            state.RestoreState(builder);
        }
    }

    public override void Enter(BezierSegment segment)
    {
        if (paths.Count > 0)
            paths.Peek().Enter(segment);
    }

    public override void Leave(BezierSegment segment)
    {
        if (paths.Count > 0)
            paths.Peek().Leave(segment);
    }

    public override void Enter(Polyline polyline)
    {
        if (paths.Count > 0)
            paths.Peek().Enter(polyline);
    }

    public override void Enter(QuadPath quadPath)
    {
        if (paths.Count > 0)
            paths.Peek().Enter(quadPath);
    }

    /// <summary>
    /// Writes the run as text in its embedded font, the characters as codes of the font's subset,
    /// from its baseline origin; the text matrix turns the glyphs upright on the y-down page.
    /// </summary>
    public override void Enter(TextBlock2 textBlock)
    {
        FontInfo info = textBlock.GetContainer();
        if (info == null || info.GetSize() < 0.1f || string.IsNullOrEmpty(textBlock.GetText()) || !CanFill(textBlock.GetStartNode()))
            return;
        StyledFontBase font = context.GetResources().GetFont(info, false, context.GetSaveOptions().GetRenderFlags());
        Aspose.Xps.FontSubsetElement subset = font as Aspose.Xps.FontSubsetElement;
        if (subset == null)
            return;
        state.SaveState(builder);
        ApplyTransformAndClip(textBlock.GetFillStyle(), textBlock.GetLineStyle());
        SetFill(textBlock.GetStartNode());
        builder.WriteLine("BT");
        state.SetFontAndSize(font, info.GetSize(), builder);
        PointF origin = textBlock.GetLocation();
        builder.WriteLine("1 0 0 -1 " + Point(origin) + " Tm");
        builder.Write("<");
        subset.ScanText(textBlock.GetText(), new NumberFormatter(builder.GetStream()));
        builder.WriteLine("> Tj");
        builder.WriteLine("ET");
        state.RestoreState(builder);
    }

    /// <summary>
    /// Draws the image, cropped to its source rectangle, into its place on the page.
    /// </summary>
    public override void Enter(ImageTile tile)
    {
        if (tile.GetData() == null || tile.GetData().Length == 0 || opacities.Peek() <= 0f)
            return;
        PdfImage image;
        using (MemoryStream stream = new MemoryStream(tile.GetData()))
        using (Image decoded = Image.FromStream(stream))
        {
            RectangleF source = ImageData.IsNullOrEmpty(tile.GetCrop())
                ? new RectangleF(0f, 0f, decoded.Width, decoded.Height)
                : tile.GetCrop().ToRectangleF();
            int width = System.Math.Max(1, (int)System.Math.Round(source.Width));
            int height = System.Math.Max(1, (int)System.Math.Round(source.Height));
            using (Bitmap bitmap = new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format32bppArgb))
            {
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    graphics.DrawImage(decoded, new RectangleF(0f, 0f, width, height), source, GraphicsUnit.Pixel);
                }
                image = PdfImage.Create(context, bitmap);
            }
        }
        string name = context.GetResources().AddObject(image);
        state.SaveState(builder);
        if (!AffineMatrix2.IsNullOrIdentity(tile.GetTransform()))
            state.ApplyTransform(tile.GetTransform(), builder);
        if (opacities.Peek() < 1f)
        {
            ShadingPattern entry = context.GetResources().CreateStateEntry();
            entry.SetFillAlpha(opacities.Peek());
            entry.SetStrokeAlpha(opacities.Peek());
            builder.WriteLine(entry.GetName() + " gs");
        }
        RectangleF area = tile.GetBounds();
        // The image fills the unit square with its first row at the top; the page's y axis points
        // down, so the square is flipped into the rectangle.
        builder.WriteMatrix(new AffineMatrix2(area.Width, 0f, 0f, -area.Height, area.X, area.Y + area.Height), "cm");
        builder.WriteLine(name + " Do");
        state.RestoreState(builder);
    }

    /// <summary>
    /// An outline marker: its label and level, and how far below the page's top edge its place
    /// lies once the current transforms are applied.
    /// </summary>
    public override void Enter(LabeledPoint2 marker)
    {
        PointF place = state.TransformPoint(marker.GetLocation());
        outlineMarkers.Add(new KeyValuePair<LabeledPoint2, float>(marker, context.GetPageSize().Height - place.Y));
    }

    /// <summary>
    /// The outline markers met on the page, each with its distance from the top edge.
    /// </summary>
    internal List<KeyValuePair<LabeledPoint2, float>> GetOutlineMarkers()
    {
        return outlineMarkers;
    }

    /// <summary>
    /// Form fields go into the document's form, with their widgets on this page.
    /// </summary>
    public override void Enter(CheckBoxData field)
    {
        document.GetForm().Add(field, page);
    }

    public override void Enter(ArcOperation field)
    {
        document.GetForm().Add(field, page);
    }

    public override void Enter(ResourceEntry4 field)
    {
        document.GetForm().Add(field, page);
    }

    /// <summary>
    /// True when the fill gives ink: a brush can be made from it, and a solid colour stays visible
    /// under the group opacity.
    /// </summary>
    private bool CanFill(FontSource2 source)
    {
        if (source == null)
            return false;
        using (Brush brush = BrushCloner.CreateBrush(source, true))
        {
            SolidBrush solid = brush as SolidBrush;
            return brush != null && (solid == null || ScaleAlpha(solid.Color).GetAlpha() > 0);
        }
    }

    /// <summary>
    /// True when the stroke gives ink: a solid pen that stays visible under the group opacity.
    /// </summary>
    private bool CanStroke(StrokeStyle style)
    {
        if (style == null)
            return false;
        using (Pen pen = PenFactory.CreatePen(style))
        {
            return pen != null && pen.PenType == PenType.SolidColor && ScaleAlpha(pen.Color).GetAlpha() > 0;
        }
    }

    /// <summary>
    /// Sets a solid fill colour, scaled by the group opacity. Any other brush fills through a
    /// pattern that paints the brush over the page.
    /// </summary>
    private void SetFill(FontSource2 source)
    {
        using (Brush brush = BrushCloner.CreateBrush(source, true))
        {
            SolidBrush solid = brush as SolidBrush;
            if (solid == null)
                new PathStrokeWriter(context, context.GetResources(), builder).WriteBrushFill(source, false);
            else
                state.SetColorWithAlpha(ScaleAlpha(solid.Color), false, builder);
        }
    }

    /// <summary>
    /// Sets the stroke colour, width, cap, join and dashes from the pen the stroke style makes.
    /// </summary>
    private void SetStroke(StrokeStyle style)
    {
        using (Pen pen = PenFactory.CreatePen(style))
        {
            state.SetColorWithAlpha(ScaleAlpha(pen.Color), true, builder);
            state.SetLineWidth(pen.Width, builder);
            state.SetLineCapStyle(pen.StartCap == LineCap.Round ? 1 : pen.StartCap == LineCap.Square ? 2 : 0, builder);
            state.SetLineJoinStyle(pen.LineJoin == LineJoin.Round ? 1 : pen.LineJoin == LineJoin.Bevel ? 2 : 0, builder);
            if (pen.DashStyle != DashStyle.Solid)
            {
                float[] pattern = (float[])pen.DashPattern.Clone();
                float unit = System.Math.Max(pen.Width, 1f);
                for (int i = 0; i < pattern.Length; i++)
                    pattern[i] *= unit;
                builder.WriteArray(pattern);
                builder.WriteLine(" " + NumberFormatter.FormatNumber(pen.DashOffset * unit) + " d");
            }
        }
    }

    private Color2 ScaleAlpha(Color color)
    {
        return new Color2((int)(color.A * opacities.Peek()), color.R, color.G, color.B);
    }

    private void ApplyTransformAndClip(AffineMatrix2 transform, GlyphPath clip)
    {
        if (!AffineMatrix2.IsNullOrIdentity(transform))
            state.ApplyTransform(transform, builder);
        if (clip != null)
        {
            using (PathRecorder recorder = new PathRecorder())
            {
                clip.Render(recorder);
                GraphicsPath path = recorder.GetPath();
                WritePath(path);
                builder.WriteLine(path.FillMode == FillMode.Alternate ? "W* n" : "W n");
            }
        }
    }

    /// <summary>
    /// Writes the figures of the path as move, line, curve and close operators.
    /// </summary>
    private void WritePath(GraphicsPath path)
    {
        if (path.PointCount == 0)
            return;
        PointF[] points = path.PathPoints;
        byte[] types = path.PathTypes;
        for (int i = 0; i < points.Length; i++)
        {
            int type = types[i] & (int)PathPointType.PathTypeMask;
            if (type == (int)PathPointType.Start)
            {
                builder.WriteLine(Point(points[i]) + " m");
            }
            else if (type == (int)PathPointType.Bezier && i + 2 < points.Length)
            {
                builder.WriteLine(Point(points[i]) + " " + Point(points[i + 1]) + " " + Point(points[i + 2]) + " c");
                i += 2;
            }
            else
            {
                builder.WriteLine(Point(points[i]) + " l");
            }
            if ((types[i] & (int)PathPointType.CloseSubpath) != 0)
                builder.WriteLine("h");
        }
    }

    private static string Point(PointF point)
    {
        return NumberFormatter.FormatNumber(point.X) + " " + NumberFormatter.FormatNumber(point.Y);
    }
}
