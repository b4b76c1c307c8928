using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using Aspose.Xps;
using Aspose.Xps.XpsModel;

/// <summary>
/// Walks the document model like the XPS saver does and builds one scene (a BoxSize) per page,
/// grouped by document. Model coordinates (1/96 inch) are kept inside each page under one group
/// that scales them to points. Canvases become groups with their transform, clip and opacity;
/// paths become scene paths with their geometry, fill and pen; glyph runs become text runs.
/// When page indexes are set, only the pages with those 1-based numbers across the package are
/// built; each page scene is numbered the same way.
/// </summary>
internal sealed class PageRenderer : SaveVisitorBase
{
    /// <summary>Points per model unit: 72 / 96.</summary>
    private const float PointsPerUnit = 0.75f;

    private readonly XpsSaveOptions2 options;
    private List<List<BoxSize>> pages;
    private readonly Stack<ShapeContainer> containers = new Stack<ShapeContainer>();
    private int currentDocument;
    private AppearanceStream pageRoot;
    /// <summary>The outline targets met on the page being built, with their place in model units.</summary>
    private readonly Dictionary<XpsElement, PointF> outlinePlaces = new Dictionary<XpsElement, PointF>();

    internal PageRenderer(XpsDocument document, XpsSaveOptions2 options) : base(document, options)
    {
        this.options = options;
    }

    /// <summary>
    /// One list per rendered document, each holding its pages in order.
    /// </summary>
    internal List<List<BoxSize>> GetPages()
    {
        return pages;
    }

    internal override void BeginSave()
    {
        pages = new List<List<BoxSize>>();
        currentDocument = 0;
        containers.Clear();
    }

    internal override void EndSave()
    {
        // A page whose walk stopped part way leaves its groups behind; they belong to no page.
        containers.Clear();
    }

    internal override void FinishSave()
    {
        // The scenes are the result; there is no package to finish.
    }

    internal override void Cleanup()
    {
        containers.Clear();
    }

    internal override void VisitEnter(PageDocument page)
    {
        int document = cfv().GetCurrentDocument().Key;
        if (pages.Count == 0 || document != currentDocument)
        {
            pages.Add(new List<BoxSize>());
            currentDocument = document;
        }
    }

    internal override bool VisitEnterPage(XpsPage page)
    {
        int pageNumber = cfv().PageEntry().Key;
        int[] selected = options.GetPageIndexes();
        if (selected != null && Array.IndexOf(selected, pageNumber) < 0)
        {
            return false;
        }
        BoxSize box = new BoxSize(new SizeF(page.Width * PointsPerUnit, page.Height * PointsPerUnit), pageNumber);
        AppearanceStream root = new AppearanceStream();
        AffineMatrix2 scale = new AffineMatrix2();
        scale.Scale(PointsPerUnit, PointsPerUnit);
        root.SetTransform(scale);
        box.AddChild(root);
        pages[pages.Count - 1].Add(box);
        containers.Push(root);
        pageRoot = root;
        outlinePlaces.Clear();
        outlinePlaces[page] = PointF.Empty;
        return true;
    }

    /// <summary>
    /// Each outline entry of the document whose target was met on the page puts a marker at the
    /// target's place, in the order the entries were added.
    /// </summary>
    internal override void VisitExitPage(XpsPage page)
    {
        containers.Clear();
        foreach (OutlineEntry entry in OutlineEntries())
        {
            XpsElementLinkTarget target = entry.GetTarget() as XpsElementLinkTarget;
            if (target != null && target.GetElement() != null && outlinePlaces.ContainsKey(target.GetElement()))
            {
                pageRoot.AddChild(new LabeledPoint2(outlinePlaces[target.GetElement()], entry.GetOutlineLevel(), entry.GetDescription()));
            }
        }
    }

    private IList<OutlineEntry> OutlineEntries()
    {
        IList<OutlineEntry> entries;
        return cfv().GetOutlineEntries().TryGetValue(cfv().GetCurrentDocument().Value, out entries) ? entries : new OutlineEntry[0];
    }

    /// <summary>
    /// When an outline entry leads to the element, notes its place on the page: the point, in the
    /// element's coordinates, taken through its render transform and those of the groups around it.
    /// </summary>
    private void MarkOutlineTarget(XpsElement element, XpsMatrix transform, Func<PointF> place)
    {
        bool target = false;
        foreach (OutlineEntry entry in OutlineEntries())
        {
            target |= entry.GetTarget() is XpsElementLinkTarget && ((XpsElementLinkTarget)entry.GetTarget()).GetElement() == element;
        }
        if (!target || containers.Count == 0)
        {
            return;
        }
        PointF point = transform != null ? transform.GetMatrixValues().TransformPoint(place()) : place();
        foreach (ShapeContainer container in containers)
        {
            AppearanceStream group = container as AppearanceStream;
            if (group != null && group != pageRoot && group.GetTransform() != null)
            {
                point = group.GetTransform().TransformPoint(point);
            }
        }
        outlinePlaces[element] = point;
    }

    internal override void VisitEnterCanvas(XpsCanvas canvas)
    {
        MarkOutlineTarget(canvas, canvas.RenderTransform, () => PointF.Empty);
        AppearanceStream group = CreateGroup(canvas);
        containers.Peek().AddChild(group);
        containers.Push(group);
    }

    internal override void VisitExitCanvas(XpsCanvas canvas)
    {
        containers.Pop();
    }

    /// <summary>
    /// The whole path is built here, so its brush and geometry children are not walked.
    /// </summary>
    internal override bool VisitEnterPath(XpsPath path)
    {
        if (path.Data == null || containers.Count == 0)
        {
            return false;
        }
        MarkOutlineTarget(path, path.RenderTransform, () =>
        {
            GlyphPath all = CreateGeometry(path.Data, true);
            all.AppendContainer(CreateGeometry(path.Data, false));
            return new BoundsCalculator().CalculateBounds(all).Location;
        });
        ShapeContainer parent = containers.Peek();
        if (path.Opacity < 1f)
        {
            AppearanceStream group = new AppearanceStream();
            group.SetOpacity(path.Opacity);
            parent.AddChild(group);
            parent = group;
        }
        StrokeStyle pen = CreatePen(path);
        GlyphPath filled = CreateGeometry(path.Data, true);
        filled.SetFontSource(CreateFill(path.Fill, AreaFor(path.Fill, path.Data, 0f)));
        filled.SetBrush(pen);
        PlaceContent(filled, path);
        parent.AddChild(filled);
        // Figures marked as not filled are only stroked.
        if (pen != null)
        {
            GlyphPath open = CreateGeometry(path.Data, false);
            if (open.GetChildCount() > 0)
            {
                open.SetBrush(pen);
                PlaceContent(open, path);
                parent.AddChild(open);
            }
        }
        return false;
    }

    internal override void VisitEnterGlyphs(XpsGlyphs glyphs)
    {
        // An undrawn run is placed by its origin; a drawn one by the top of its text below.
        MarkOutlineTarget(glyphs, glyphs.RenderTransform, () => new PointF(glyphs.OriginX, glyphs.OriginY));
        if (glyphs.Font == null || string.IsNullOrEmpty(glyphs.UnicodeString) || containers.Count == 0)
        {
            return;
        }
        FontStyle style = FontStyle.Regular;
        if ((glyphs.StyleSimulations & XpsStyleSimulations.BoldSimulation) != 0)
        {
            style |= FontStyle.Bold;
        }
        if ((glyphs.StyleSimulations & XpsStyleSimulations.ItalicSimulation) != 0)
        {
            style |= FontStyle.Italic;
        }
        FontInfo font = new FontInfo(glyphs.FontRenderingEmSize, style, glyphs.Font.GetPlatformFont(), false);
        float width = 0f;
        foreach (char c in glyphs.UnicodeString)
        {
            width += font.GetAdvanceOf(c);
        }
        SizeF size = new SizeF(width, font.GetAscent() + font.GetDescent());
        PointF origin = new PointF(glyphs.OriginX, glyphs.OriginY);
        RectangleF area = new RectangleF(origin.X, origin.Y - font.GetAscent(), size.Width, size.Height);
        MarkOutlineTarget(glyphs, glyphs.RenderTransform, () => area.Location);
        TextBlock2 text = new TextBlock2(font, CreateFill(glyphs.Fill, area), (StrokeStyle)null, origin, glyphs.UnicodeString, size, 0f);
        if (glyphs.RenderTransform != null)
        {
            text.SetFillStyle(glyphs.RenderTransform.GetMatrixValues().Clone());
        }
        if (glyphs.Clip != null)
        {
            text.SetLineStyle(CreateGeometry(glyphs.Clip, true));
        }
        ShapeContainer parent = containers.Peek();
        if (glyphs.Opacity < 1f)
        {
            AppearanceStream group = new AppearanceStream();
            group.SetOpacity(glyphs.Opacity);
            parent.AddChild(group);
            parent = group;
        }
        parent.AddChild(text);
    }

    /// <summary>
    /// A visual brush met in the walk (an opacity mask, a glyph fill) is drawn through its fill,
    /// not as page content, so what its visual adds goes into a group that belongs to no page.
    /// </summary>
    internal override void VisitEnterVisualBrush(XpsVisualBrush visualBrush)
    {
        containers.Push(new AppearanceStream());
    }

    internal override void VisitExitVisualBrush(XpsVisualBrush visualBrush)
    {
        containers.Pop();
    }

    #region Groups and geometry
    private AppearanceStream CreateGroup(XpsContentElement element)
    {
        AppearanceStream group = new AppearanceStream();
        if (element.RenderTransform != null)
        {
            group.SetTransform(element.RenderTransform.GetMatrixValues().Clone());
        }
        if (element.Clip != null)
        {
            group.SetClipPath(CreateGeometry(element.Clip, true));
        }
        group.SetOpacity(element.Opacity);
        return group;
    }

    private static void PlaceContent(GlyphPath path, XpsContentElement element)
    {
        if (element.RenderTransform != null)
        {
            path.SetTransform(element.RenderTransform.GetMatrixValues().Clone());
        }
        if (element.Clip != null)
        {
            path.SetParentShape(CreateGeometry(element.Clip, true));
        }
    }

    /// <summary>
    /// Builds the figures whose IsFilled equals filled; the geometry's transform is baked into
    /// the points.
    /// </summary>
    private static GlyphPath CreateGeometry(XpsPathGeometry geometry, bool filled)
    {
        GlyphPath path = new GlyphPath();
        path.SetFillMode(geometry.FillRule == XpsFillRule.NonZero ? FillMode.Winding : FillMode.Alternate);
        foreach (XpsPathFigure figure in geometry.PathFigures)
        {
            if (figure.IsFilled != filled)
            {
                continue;
            }
            BezierSegment segment = CreateFigure(figure);
            if (geometry.Transform != null && !geometry.Transform.IsIdentity)
            {
                segment.Transform(geometry.Transform.GetMatrixValues());
            }
            path.AddChild(segment);
        }
        return path;
    }

    private static BezierSegment CreateFigure(XpsPathFigure figure)
    {
        BezierSegment result = new BezierSegment();
        PointF current = figure.StartPoint;
        foreach (XpsPathSegment segment in figure.Segments)
        {
            XpsArcSegment arc = segment as XpsArcSegment;
            if (arc != null)
            {
                AddArc(result, current, arc);
                current = arc.Point;
                continue;
            }
            XpsPathPolySegment poly = segment as XpsPathPolySegment;
            if (poly == null)
            {
                continue;
            }
            List<PointF> points = poly.GetPoints();
            if (poly is XpsPolyLineSegment)
            {
                foreach (PointF point in points)
                {
                    result.AddLine(current, point);
                    current = point;
                }
            }
            else if (poly is XpsPolyBezierSegment)
            {
                for (int i = 0; i + 2 < points.Count; i += 3)
                {
                    result.AddBezier(new PointF[] { current, points[i], points[i + 1], points[i + 2] });
                    current = points[i + 2];
                }
            }
            else if (poly is XpsPolyQuadraticBezierSegment)
            {
                // A quadratic curve is the cubic whose control points lie 2/3 of the way from
                // each end point to the quadratic control point.
                for (int i = 0; i + 1 < points.Count; i += 2)
                {
                    PointF control = points[i];
                    PointF end = points[i + 1];
                    PointF c1 = new PointF(current.X + 2f / 3f * (control.X - current.X), current.Y + 2f / 3f * (control.Y - current.Y));
                    PointF c2 = new PointF(end.X + 2f / 3f * (control.X - end.X), end.Y + 2f / 3f * (control.Y - end.Y));
                    result.AddBezier(new PointF[] { current, c1, c2, end });
                    current = end;
                }
            }
        }
        result.SetClosed(figure.IsClosed);
        return result;
    }

    /// <summary>
    /// Adds an elliptical arc as cubic curves of at most a quarter turn each. A zero radius gives a
    /// straight line; radii too small to reach the end point are scaled up until they do.
    /// </summary>
    private static void AddArc(BezierSegment figure, PointF start, XpsArcSegment arc)
    {
        PointF end = arc.Point;
        if (start == end)
        {
            return;
        }
        double rx = Math.Abs(arc.Size.Width);
        double ry = Math.Abs(arc.Size.Height);
        if (rx == 0d || ry == 0d)
        {
            figure.AddLine(start, end);
            return;
        }
        double phi = arc.RotationAngle * Math.PI / 180d;
        double cos = Math.Cos(phi);
        double sin = Math.Sin(phi);
        double dx = (start.X - end.X) / 2d;
        double dy = (start.Y - end.Y) / 2d;
        double x1 = cos * dx + sin * dy;
        double y1 = -sin * dx + cos * dy;
        double lambda = x1 * x1 / (rx * rx) + y1 * y1 / (ry * ry);
        if (lambda > 1d)
        {
            rx *= Math.Sqrt(lambda);
            ry *= Math.Sqrt(lambda);
        }
        bool sweep = arc.SweepDirection == XpsSweepDirection.Clockwise;
        double numerator = rx * rx * ry * ry - rx * rx * y1 * y1 - ry * ry * x1 * x1;
        double denominator = rx * rx * y1 * y1 + ry * ry * x1 * x1;
        double coefficient = Math.Sqrt(Math.Max(0d, numerator / denominator));
        if (arc.IsLargeArc == sweep)
        {
            coefficient = -coefficient;
        }
        double cxPrime = coefficient * rx * y1 / ry;
        double cyPrime = -coefficient * ry * x1 / rx;
        double cx = cos * cxPrime - sin * cyPrime + (start.X + end.X) / 2d;
        double cy = sin * cxPrime + cos * cyPrime + (start.Y + end.Y) / 2d;
        double theta = Math.Atan2((y1 - cyPrime) / ry, (x1 - cxPrime) / rx);
        double delta = Math.Atan2((-y1 - cyPrime) / ry, (-x1 - cxPrime) / rx) - theta;
        if (sweep && delta < 0d)
        {
            delta += 2d * Math.PI;
        }
        else if (!sweep && delta > 0d)
        {
            delta -= 2d * Math.PI;
        }
        int count = Math.Max(1, (int)Math.Ceiling(Math.Abs(delta) / (Math.PI / 2d) - 1e-9));
        double step = delta / count;
        double handle = 4d / 3d * Math.Tan(step / 4d);
        PointF from = start;
        for (int i = 0; i < count; i++)
        {
            double a = theta + i * step;
            double b = a + step;
            PointF c1 = MapUnit(Math.Cos(a) - handle * Math.Sin(a), Math.Sin(a) + handle * Math.Cos(a), cx, cy, rx, ry, cos, sin);
            PointF c2 = MapUnit(Math.Cos(b) + handle * Math.Sin(b), Math.Sin(b) - handle * Math.Cos(b), cx, cy, rx, ry, cos, sin);
            PointF to = i == count - 1 ? end : MapUnit(Math.Cos(b), Math.Sin(b), cx, cy, rx, ry, cos, sin);
            figure.AddBezier(new PointF[] { from, c1, c2, to });
            from = to;
        }
    }

    private static PointF MapUnit(double x, double y, double cx, double cy, double rx, double ry, double cos, double sin)
    {
        return new PointF((float)(cx + rx * x * cos - ry * y * sin), (float)(cy + rx * x * sin + ry * y * cos));
    }
    #endregion

    #region Brushes and pens
    private StrokeStyle CreatePen(XpsPath path)
    {
        if (path.Stroke == null || path.StrokeThickness <= 0f)
        {
            return null;
        }
        FontSource2 brush = CreateFill(path.Stroke, AreaFor(path.Stroke, path.Data, path.StrokeThickness / 2f));
        if (brush == null)
        {
            return null;
        }
        StrokeStyle pen = new StrokeStyle(brush, path.StrokeThickness);
        pen.SetStartCap(ToLineCap(path.StrokeStartLineCap));
        pen.SetEndCap(ToLineCap(path.StrokeEndLineCap));
        switch (path.StrokeLineJoin)
        {
            case XpsLineJoin.Bevel:
                pen.SetLineJoin(LineJoin.Bevel);
                break;
            case XpsLineJoin.Round:
                pen.SetLineJoin(LineJoin.Round);
                break;
            default:
                pen.SetLineJoin(LineJoin.MiterClipped);
                break;
        }
        pen.SetMiterLimit(path.StrokeMiterLimit);
        if (path.StrokeDashArray != null && path.StrokeDashArray.Length > 0)
        {
            // Both XPS and GDI+ give dash lengths in multiples of the stroke thickness.
            pen.SetDashStyle(DashStyle.Custom);
            pen.SetDashPattern((float[])path.StrokeDashArray.Clone());
            pen.SetDashOffset(path.StrokeDashOffset);
            switch (path.StrokeDashCap)
            {
                case XpsDashCap.Round:
                    pen.SetDashCap(DashCap.Round);
                    break;
                case XpsDashCap.Triangle:
                    pen.SetDashCap(DashCap.Triangle);
                    break;
                default:
                    pen.SetDashCap(DashCap.Flat);
                    break;
            }
        }
        return pen;
    }

    private static LineCap ToLineCap(XpsLineCap cap)
    {
        switch (cap)
        {
            case XpsLineCap.Round:
                return LineCap.Round;
            case XpsLineCap.Square:
                return LineCap.Square;
            case XpsLineCap.Triangle:
                return LineCap.Triangle;
            default:
                return LineCap.Flat;
        }
    }

    /// <summary>
    /// The scene fill of a model brush, with the brush opacity folded into its colours; null for
    /// no brush or a kind the scene cannot draw. The area (element coordinates) is what a radial
    /// gradient must cover.
    /// </summary>
    private FontSource2 CreateFill(XpsBrush brush, RectangleF area)
    {
        XpsSolidColorBrush solid = brush as XpsSolidColorBrush;
        if (solid != null)
        {
            return new BrushSource(ToColor2(solid.Color, solid.Opacity));
        }
        XpsLinearGradientBrush linear = brush as XpsLinearGradientBrush;
        if (linear != null)
        {
            return CreateLinearGradient(linear);
        }
        XpsRadialGradientBrush radial = brush as XpsRadialGradientBrush;
        if (radial != null)
        {
            return CreateRadialGradient(radial, area);
        }
        XpsImageBrush image = brush as XpsImageBrush;
        if (image != null)
        {
            return CreateImageFill(image);
        }
        XpsVisualBrush visual = brush as XpsVisualBrush;
        if (visual != null)
        {
            return CreateVisualFill(visual);
        }
        return null;
    }

    private static LinearGradientShading CreateLinearGradient(XpsLinearGradientBrush brush)
    {
        if (brush.GradientStops == null || brush.GradientStops.Count == 0)
        {
            return null;
        }
        ColorStop[] stops = new ColorStop[brush.GradientStops.Count];
        for (int i = 0; i < stops.Length; i++)
        {
            XpsGradientStop stop = brush.GradientStops[i];
            stops[i] = new ColorStop(ToColor2(stop.Color, brush.Opacity), stop.Offset);
        }
        LinearGradientShading shading = new LinearGradientShading(brush.StartPoint, brush.EndPoint,
            stops[0].GetColor(), stops[stops.Length - 1].GetColor());
        shading.SetGradientStops(stops);
        shading.SetInterpolationMode(brush.ColorInterpolationMode);
        switch (brush.SpreadMethod)
        {
            case XpsSpreadMethod.Reflect:
                shading.SetSpreadMethod(Aspose.Foundation.Drawing.GradientSpreadMethod.Reflect);
                break;
            case XpsSpreadMethod.Repeat:
                shading.SetSpreadMethod(Aspose.Foundation.Drawing.GradientSpreadMethod.Repeat);
                break;
            default:
                shading.SetSpreadMethod(Aspose.Foundation.Drawing.GradientSpreadMethod.Pad);
                break;
        }
        if (brush.Transform != null)
        {
            shading.SetTransform(brush.Transform.GetMatrixValues().Clone());
        }
        return shading;
    }

    /// <summary>
    /// For a radial gradient (the only fill that needs it), the box around the geometry (all its
    /// figures, transform applied) grown by a margin on each side; empty for other brushes.
    /// </summary>
    private static RectangleF AreaFor(XpsBrush brush, XpsPathGeometry geometry, float margin)
    {
        if (!(brush is XpsRadialGradientBrush))
        {
            return RectangleF.Empty;
        }
        GlyphPath all = CreateGeometry(geometry, true);
        all.AppendContainer(CreateGeometry(geometry, false));
        RectangleF bounds = new BoundsCalculator().CalculateBounds(all);
        bounds.Inflate(margin, margin);
        return bounds;
    }

    /// <summary>
    /// The scene has no radial fill, so the gradient is drawn into an image covering the area, at
    /// two pixels per unit: the ellipse (through the brush transform) is filled with GDI+'s path
    /// gradient from the origin outwards, and the rest of the area with the last stop colour.
    /// </summary>
    private static ImageBrush CreateRadialGradient(XpsRadialGradientBrush brush, RectangleF area)
    {
        if (brush.GradientStops == null || brush.GradientStops.Count == 0 || area.Width <= 0f || area.Height <= 0f
            || brush.RadiusX <= 0f || brush.RadiusY <= 0f)
        {
            return null;
        }
        const float PixelsPerUnit = 2f;
        List<ColorStop> stops = new List<ColorStop>();
        foreach (XpsGradientStop stop in brush.GradientStops)
        {
            stops.Add(new ColorStop(ToColor2(stop.Color, brush.Opacity), Math.Max(0f, Math.Min(1f, stop.Offset))));
        }
        stops.Sort((x, y) => x.GetOffset().CompareTo(y.GetOffset()));
        // GDI+ counts blend positions from the edge (0) to the centre (1), the reverse of the
        // stop offsets, and wants both ends present.
        ColorBlend blend = new ColorBlend(stops.Count + 2);
        blend.Colors[0] = stops[stops.Count - 1].GetColor().ToColor();
        blend.Positions[0] = 0f;
        for (int i = 0; i < stops.Count; i++)
        {
            ColorStop stop = stops[stops.Count - 1 - i];
            blend.Colors[i + 1] = stop.GetColor().ToColor();
            blend.Positions[i + 1] = 1f - stop.GetOffset();
        }
        blend.Colors[stops.Count + 1] = stops[0].GetColor().ToColor();
        blend.Positions[stops.Count + 1] = 1f;
        int width = Math.Max(1, (int)Math.Ceiling(area.Width * PixelsPerUnit));
        int height = Math.Max(1, (int)Math.Ceiling(area.Height * PixelsPerUnit));
        using (Bitmap bitmap = new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format32bppArgb))
        using (MemoryStream stream = new MemoryStream())
        {
            using (Graphics graphics = Graphics.FromImage(bitmap))
            using (GraphicsPath ellipse = new GraphicsPath())
            {
                graphics.SmoothingMode = SmoothingMode.HighQuality;
                graphics.Clear(blend.Colors[0]);
                graphics.ScaleTransform(PixelsPerUnit, PixelsPerUnit);
                graphics.TranslateTransform(-area.X, -area.Y);
                if (brush.Transform != null && !brush.Transform.IsIdentity)
                {
                    graphics.MultiplyTransform(MatrixConverter.Convert(brush.Transform.GetMatrixValues()));
                }
                ellipse.AddEllipse(brush.Center.X - brush.RadiusX, brush.Center.Y - brush.RadiusY, 2f * brush.RadiusX, 2f * brush.RadiusY);
                using (PathGradientBrush gradient = new PathGradientBrush(ellipse))
                {
                    gradient.CenterPoint = brush.GradientOrigin;
                    gradient.InterpolationColors = blend;
                    graphics.FillPath(gradient, ellipse);
                }
            }
            bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
            ImageBrush fill = new ImageBrush(stream.ToArray());
            fill.SetTransform(new AffineMatrix2(1f / PixelsPerUnit, 0f, 0f, 1f / PixelsPerUnit, area.X, area.Y));
            fill.SetWrapMode(WrapMode.Clamp);
            return fill;
        }
    }

    private static ImageBrush CreateImageFill(XpsImageBrush brush)
    {
        if (brush.Image == null || brush.Image.GetContent() == null)
        {
            return null;
        }
        byte[] data;
        Stream content = brush.Image.GetContent();
        content.Seek(0, SeekOrigin.Begin);
        using (MemoryStream copy = new MemoryStream())
        {
            content.CopyTo(copy);
            data = copy.ToArray();
        }
        content.Seek(0, SeekOrigin.Begin);
        SizeF resolution;
        using (MemoryStream stream = new MemoryStream(data))
        using (Image decoded = Image.FromStream(stream))
        {
            resolution = new SizeF(decoded.HorizontalResolution, decoded.VerticalResolution);
        }
        return CreateTile(data, resolution, brush, brush.Opacity);
    }

    /// <summary>
    /// The visual is built into a scene of its own, drawn into a bitmap the size of its viewbox at
    /// 96 dpi, and used as an image tile.
    /// </summary>
    private ImageBrush CreateVisualFill(XpsVisualBrush brush)
    {
        RectangleF viewbox = brush.Viewbox;
        if (brush.Visual == null || viewbox.Width <= 0f || viewbox.Height <= 0f)
        {
            return null;
        }
        AppearanceStream content = new AppearanceStream();
        AffineMatrix2 shift = new AffineMatrix2();
        shift.Translate(-viewbox.X, -viewbox.Y);
        content.SetTransform(shift);
        containers.Push(content);
        try
        {
            brush.Visual.Accept(this);
        }
        finally
        {
            containers.Pop();
        }
        BoxSize scene = new BoxSize(viewbox.Width * PointsPerUnit, viewbox.Height * PointsPerUnit);
        AppearanceStream scale = new AppearanceStream();
        AffineMatrix2 toPoints = new AffineMatrix2();
        toPoints.Scale(PointsPerUnit, PointsPerUnit);
        scale.SetTransform(toPoints);
        scale.AddChild(content);
        scene.AddChild(scale);
        int width = Math.Max(1, (int)Math.Ceiling(viewbox.Width));
        int height = Math.Max(1, (int)Math.Ceiling(viewbox.Height));
        using (Bitmap bitmap = new Bitmap(width, height, System.Drawing.Imaging.PixelFormat.Format32bppArgb))
        using (MemoryStream stream = new MemoryStream())
        {
            bitmap.SetResolution(96f, 96f);
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                graphics.SmoothingMode = SmoothingMode.HighQuality;
                new ElementRenderer().Render(scene, graphics);
            }
            bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
            // The bitmap's pixels are viewbox units, so its viewbox maps from the origin.
            return CreateTile(stream.ToArray(), new SizeF(96f, 96f), brush, brush.Opacity, new RectangleF(0f, 0f, viewbox.Width, viewbox.Height));
        }
    }

    private static ImageBrush CreateTile(byte[] data, SizeF resolution, XpsTilingBrush brush, float opacity)
    {
        return CreateTile(data, resolution, brush, opacity, brush.Viewbox);
    }

    /// <summary>
    /// Places image pixels: a pixel is 96 / dpi model units, the viewbox is stretched onto the
    /// viewport, then the brush transform applies. Opacity below 1 is baked into the pixels.
    /// </summary>
    private static ImageBrush CreateTile(byte[] data, SizeF resolution, XpsTilingBrush brush, float opacity, RectangleF viewbox)
    {
        RectangleF viewport = brush.Viewport;
        if (viewbox.Width <= 0f || viewbox.Height <= 0f || viewport.Width <= 0f || viewport.Height <= 0f)
        {
            return null;
        }
        if (opacity < 1f)
        {
            data = ApplyOpacity(data, opacity);
        }
        float dpiX = resolution.Width > 0f ? resolution.Width : 96f;
        float dpiY = resolution.Height > 0f ? resolution.Height : 96f;
        float sx = viewport.Width / viewbox.Width;
        float sy = viewport.Height / viewbox.Height;
        AffineMatrix2 placement = new AffineMatrix2(96f / dpiX * sx, 0f, 0f, 96f / dpiY * sy,
            viewport.X - viewbox.X * sx, viewport.Y - viewbox.Y * sy);
        if (brush.Transform != null && !brush.Transform.IsIdentity)
        {
            placement.MultiplyWithOrder(brush.Transform.GetMatrixValues(), MatrixOrder.Append);
        }
        ImageBrush fill = new ImageBrush(data);
        fill.SetTransform(placement);
        switch (brush.TileMode)
        {
            case XpsTileMode.Tile:
                fill.SetWrapMode(WrapMode.Tile);
                break;
            case XpsTileMode.FlipX:
                fill.SetWrapMode(WrapMode.TileFlipX);
                break;
            case XpsTileMode.FlipY:
                fill.SetWrapMode(WrapMode.TileFlipY);
                break;
            case XpsTileMode.FlipXY:
                fill.SetWrapMode(WrapMode.TileFlipXY);
                break;
            default:
                fill.SetWrapMode(WrapMode.Clamp);
                break;
        }
        return fill;
    }

    private static byte[] ApplyOpacity(byte[] data, float opacity)
    {
        using (MemoryStream input = new MemoryStream(data))
        using (Image decoded = Image.FromStream(input))
        using (Bitmap bitmap = new Bitmap(decoded.Width, decoded.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb))
        using (MemoryStream output = new MemoryStream())
        {
            bitmap.SetResolution(decoded.HorizontalResolution, decoded.VerticalResolution);
            using (Graphics graphics = Graphics.FromImage(bitmap))
            using (System.Drawing.Imaging.ImageAttributes attributes = new System.Drawing.Imaging.ImageAttributes())
            {
                System.Drawing.Imaging.ColorMatrix matrix = new System.Drawing.Imaging.ColorMatrix();
                matrix.Matrix33 = opacity;
                attributes.SetColorMatrix(matrix);
                graphics.DrawImage(decoded, new Rectangle(0, 0, decoded.Width, decoded.Height), 0, 0, decoded.Width, decoded.Height, GraphicsUnit.Pixel, attributes);
            }
            bitmap.Save(output, System.Drawing.Imaging.ImageFormat.Png);
            return output.ToArray();
        }
    }

    /// <summary>
    /// sRGB colours are taken as they are; scRGB components are gamma-encoded; ICC colours are
    /// read as alpha then RGB, CMYK or grey by their component count.
    /// </summary>
    private static Color2 ToColor2(XpsColor color, float opacity)
    {
        Color value = Color.Black;
        XpsSrgbColor srgb = color as XpsSrgbColor;
        XpsScRgbColor scrgb = color as XpsScRgbColor;
        XpsIccBasedColor icc = color as XpsIccBasedColor;
        if (srgb != null)
        {
            value = srgb.Color;
        }
        else if (scrgb != null)
        {
            value = Color.FromArgb(ToByte(scrgb.A), SrgbConverter.ToSrgb(scrgb.R), SrgbConverter.ToSrgb(scrgb.G), SrgbConverter.ToSrgb(scrgb.B));
        }
        else if (icc != null && icc.GetComponents() != null && icc.GetComponents().Length >= 2)
        {
            float[] c = icc.GetComponents();
            int alpha = ToByte(c[0]);
            if (c.Length == 4)
            {
                value = Color.FromArgb(alpha, ToByte(c[1]), ToByte(c[2]), ToByte(c[3]));
            }
            else if (c.Length == 5)
            {
                float k = 1f - c[4];
                value = Color.FromArgb(alpha, ToByte((1f - c[1]) * k), ToByte((1f - c[2]) * k), ToByte((1f - c[3]) * k));
            }
            else
            {
                value = Color.FromArgb(alpha, ToByte(c[1]), ToByte(c[1]), ToByte(c[1]));
            }
        }
        int a = (int)Math.Round(value.A * Math.Max(0f, Math.Min(1f, opacity)));
        return Color2.FromArgb(a, value.R, value.G, value.B);
    }

    private static int ToByte(float component)
    {
        return (int)Math.Round(Math.Max(0f, Math.Min(1f, component)) * 255f);
    }
    #endregion
}
