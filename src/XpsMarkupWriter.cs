/*
 * Writes an element tree as XPS markup through a MarkupWriter on the context's part stream. Write
 * methods open an element and set its attributes, the caller writes children, and the matching
 * Finish methods close it. Segments, solid and image brushes and gradient stops open and close in
 * one call. WritePage sets attributes on the root element started by WriteDocumentStart.
 * BeginElement pushes a list naming the properties already written as attributes, and EndElement
 * pops it. WriteResourceOnce checks the top list so such a property is not repeated as a child
 * element.
 */
using Aspose.Xps.XpsModel;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;

internal sealed class XpsMarkupWriter
{
    /// <summary>
    /// Supplies the part stream, the document path, name attributes and hyperlink targets.
    /// </summary>
    private readonly ConversionContext context;
    private readonly MarkupWriter writer;
    /// <summary>
    /// Holds one list per element opened with BeginElement; the top list names the properties of
    /// the innermost open element that went out as attributes. BeginElement and EndElement must
    /// pair, or later checks read another element's list.
    /// </summary>
    private readonly Stack<List<string>> writtenAttributes = new Stack<List<string>>();

    internal XpsMarkupWriter(ConversionContext document)
    {
        this.context = document;
        // This one writer, opened on the context's part stream, is used for every element until
        // FinishDocument ends it.
        this.writer = new MarkupWriter(document.GetPartWriter().GetStream(), true);
    }

    internal void WriteDocumentStart(PageDocument xpsRoot)
    {
        // Opens the root element with two fixed attributes; it stays open for WritePage and is
        // closed only by EndDocument.
        this.writer.StartRootElement(StringTable.Lookup(-823220319));
        this.writer.WriteAttribute(StringTable.Lookup(-823320520), StringTable.Lookup(-823222156));
        this.writer.WriteAttribute(StringTable.Lookup(-823221167), StringTable.Lookup(-823221177));
    }

    internal void FinishDocument(PageDocument xpsRoot) => this.writer.EndDocument();

    internal void WritePage(XpsPage page)
    {
        // No element is started here, so the page's language, size and name land on the root
        // element; BeginElement still pushes a list, which FinishPage pops.
        this.BeginElement(page);
        this.writer.WriteAttribute(StringTable.Lookup(-823220433), page.XmlLang);
        this.writer.WriteFloatAttribute(StringTable.Lookup(-823221187), page.Width);
        this.writer.WriteFloatAttribute(StringTable.Lookup(-823221199), page.Height);
        // The context may map the name to another value; when it returns null the raw name is
        // written.
        if (!string.IsNullOrEmpty(page.Name))
            this.writer.WriteAttribute(StringTable.Lookup(-823221411), this.context.GetNameAttribute(page.Name) ?? page.Name);
        // When the document has a path, it is written as an XML comment after the page attributes.
        if (string.IsNullOrEmpty(this.context.GetDocument().Path()))
            return;
        this.writer.GetXmlWriter().WriteComment(string.Format(StringTable.Lookup(-823221030), this.context.GetDocument().Path()));
    }

    internal void FinishPage(XpsPage page) => this.EndElement();

    internal void WriteCanvas(XpsCanvas element)
    {
        // The element is started before BeginElement so that the clip and transform attributes
        // BeginElement writes attach to it.
        this.writer.StartElement(StringTable.Lookup(-823221053));
        this.BeginElement(element);
        // Opacity is written only below 1; a value of 1 or more is left out.
        if (element.Opacity < 1f)
            this.writer.WriteFloatAttribute(StringTable.Lookup(-823304283), element.Opacity);
        if (!string.IsNullOrEmpty(element.Name))
            this.writer.WriteAttribute(StringTable.Lookup(-823221411), this.context.GetNameAttribute(element.Name) ?? element.Name);
        if (element.HyperlinkTarget == null)
            return;
        // An element link target is written only when the context can resolve a name for it, and a
        // target resolving to an empty string is dropped.
        if (element.HyperlinkTarget is XpsElementLinkTarget && !this.context.TryGetNameAttribute((XpsElementLinkTarget) element.HyperlinkTarget))
            return;
        string hyperlinkTarget = this.context.GetHyperlinkTarget(element.HyperlinkTarget);
        if (string.IsNullOrEmpty(hyperlinkTarget))
            return;
        this.writer.WriteAttribute(StringTable.Lookup(-823221092), hyperlinkTarget);
    }

    internal void FinishCanvas(XpsCanvas element)
    {
        // Pops this element's attribute list, then closes the markup element.
        this.EndElement();
        this.writer.EndElement();
    }

    internal void WritePath(XpsPath element)
    {
        this.writer.StartElement(StringTable.Lookup(-823220990));
        this.BeginElement(element);
        // Fill and stroke become attributes only for opaque solid brushes; WriteBrushAttribute
        // then records the name so a child element for it can be skipped.
        if (element.Fill != null)
            this.WriteBrushAttribute(element.Fill, StringTable.Lookup(-823219710));
        // Passing true means a Data geometry with its own transform is not flattened into an
        // attribute and is left unrecorded.
        if (element.Data != null)
            this.WritePathData(element.Data, StringTable.Lookup(-823220937), true);
        if (element.Opacity < 1f)
            this.writer.WriteAttribute(StringTable.Lookup(-823304283), NumberFormatter2.FormatFloat(element.Opacity));
        if (element.Stroke != null)
            this.WriteBrushAttribute(element.Stroke, StringTable.Lookup(-823224472));
        if (element.StrokeDashArray != null)
            this.writer.WriteAttribute(StringTable.Lookup(-823219977), DashArrayFormatter.Format(element.StrokeDashArray));
        // Each enum is written by name, and the third argument is the value treated as default:
        // Flat for caps, Miter for the join below.
        this.writer.WriteAttributeIfNotDefault(StringTable.Lookup(-823220021), Enum.GetName(typeof (XpsDashCap), element.StrokeDashCap), Enum.GetName(typeof (XpsDashCap), XpsDashCap.Flat), false);
        if (!element.StrokeDashOffset.Equals(0f))
            this.writer.WriteAttribute(StringTable.Lookup(-823220190), NumberFormatter2.FormatFloat(element.StrokeDashOffset));
        this.writer.WriteAttributeIfNotDefault(StringTable.Lookup(-823220206), Enum.GetName(typeof (XpsLineCap), element.StrokeStartLineCap), Enum.GetName(typeof (XpsLineCap), XpsLineCap.Flat), false);
        this.writer.WriteAttributeIfNotDefault(StringTable.Lookup(-823220171), Enum.GetName(typeof (XpsLineCap), element.StrokeEndLineCap), Enum.GetName(typeof (XpsLineCap), XpsLineCap.Flat), false);
        this.writer.WriteAttributeIfNotDefault(StringTable.Lookup(-823220098), Enum.GetName(typeof (XpsLineJoin), element.StrokeLineJoin), Enum.GetName(typeof (XpsLineJoin), XpsLineJoin.Miter), false);
        // Miter limit 10, thickness 1 and dash offset 0 are the values left out here.
        if (!element.StrokeMiterLimit.Equals(10f))
            this.writer.WriteAttribute(StringTable.Lookup(-823220123), NumberFormatter2.FormatFloat(element.StrokeMiterLimit));
        if (!element.StrokeThickness.Equals(1f))
            this.writer.WriteAttribute(StringTable.Lookup(-823220144), NumberFormatter2.FormatFloat(element.StrokeThickness));
        if (!string.IsNullOrEmpty(element.Name))
            this.writer.WriteAttribute(StringTable.Lookup(-823221411), this.context.GetNameAttribute(element.Name) ?? element.Name);
        // Same hyperlink rule as in WriteCanvas.
        if (element.HyperlinkTarget == null)
            return;
        if (element.HyperlinkTarget is XpsElementLinkTarget && !this.context.TryGetNameAttribute((XpsElementLinkTarget) element.HyperlinkTarget))
            return;
        string hyperlinkTarget = this.context.GetHyperlinkTarget(element.HyperlinkTarget);
        if (string.IsNullOrEmpty(hyperlinkTarget))
            return;
        this.writer.WriteAttribute(StringTable.Lookup(-823221092), hyperlinkTarget);
    }

    internal void FinishPath(XpsPath element)
    {
        this.EndElement();
        this.writer.EndElement();
    }

    internal void WriteGlyphs(XpsGlyphs element)
    {
        this.writer.StartElement(StringTable.Lookup(-823220781));
        this.BeginElement(element);
        // Bidi level is written only when odd; even levels such as 0 or 2 are left out.
        if (element.BidiLevel % 2 != 0)
            this.writer.WriteAttribute(StringTable.Lookup(-823219468), NumberFormatter2.FormatFloat(element.BidiLevel));
        if (element.Fill != null)
            this.WriteBrushAttribute(element.Fill, StringTable.Lookup(-823219710));
        // Font size, font families, origin and the Unicode string are always written, unlike the
        // optional properties around them.
        this.writer.WriteAttribute(StringTable.Lookup(-823219657), NumberFormatter2.FormatFloat(element.FontRenderingEmSize));
        this.writer.WriteAttribute(StringTable.Lookup(-823219495), element.GetFontFamilies());
        this.writer.WriteAttribute(StringTable.Lookup(-823220794), NumberFormatter2.FormatFloat(element.OriginX));
        this.writer.WriteAttribute(StringTable.Lookup(-823220748), NumberFormatter2.FormatFloat(element.OriginY));
        // Booleans go out as one of two table strings, and the string used for false is also the
        // default passed here.
        this.writer.WriteAttributeIfNotDefault(StringTable.Lookup(-823224545), element.IsSideways ? StringTable.Lookup(-823320569) : StringTable.Lookup(-823321647), StringTable.Lookup(-823321647), false);
        string indicesAttribute = element.GetIndicesAttribute();
        if (!string.IsNullOrEmpty(indicesAttribute))
            this.writer.WriteAttribute(StringTable.Lookup(-823220842), indicesAttribute);
        this.writer.WriteUnicodeAttribute(StringTable.Lookup(-823220758), element.UnicodeString);
        this.writer.WriteAttributeIfNotDefault(StringTable.Lookup(-823219505), Enum.GetName(typeof (XpsStyleSimulations), element.StyleSimulations), Enum.GetName(typeof (XpsStyleSimulations), XpsStyleSimulations.None), false);
        if (element.Opacity < 1f)
            this.writer.WriteAttribute(StringTable.Lookup(-823304283), NumberFormatter2.FormatFloat(element.Opacity));
        if (!string.IsNullOrEmpty(element.Name))
            this.writer.WriteAttribute(StringTable.Lookup(-823221411), this.context.GetNameAttribute(element.Name) ?? element.Name);
        // Same hyperlink rule as in WriteCanvas.
        if (element.HyperlinkTarget == null)
            return;
        if (element.HyperlinkTarget is XpsElementLinkTarget && !this.context.TryGetNameAttribute((XpsElementLinkTarget) element.HyperlinkTarget))
            return;
        string hyperlinkTarget = this.context.GetHyperlinkTarget(element.HyperlinkTarget);
        if (string.IsNullOrEmpty(hyperlinkTarget))
            return;
        this.writer.WriteAttribute(StringTable.Lookup(-823221092), hyperlinkTarget);
    }

    internal void FinishGlyphs(XpsGlyphs element)
    {
        this.EndElement();
        this.writer.EndElement();
    }

    internal void WritePathGeometry(XpsPathGeometry element)
    {
        this.writer.StartElement(StringTable.Lookup(-823221081));
        this.BeginElement(element);
        // The fill rule default is EvenOdd here. WritePathData with false writes the figures as an
        // attribute even when the geometry has a transform.
        this.writer.WriteAttributeIfNotDefault(StringTable.Lookup(-823224562), Enum.GetName(typeof (XpsFillRule), element.FillRule), Enum.GetName(typeof (XpsFillRule), XpsFillRule.EvenOdd), false);
        this.WritePathData(element, StringTable.Lookup(-823220912), false);
    }

    internal void FinishPathGeometry(XpsPathGeometry element)
    {
        this.EndElement();
        this.writer.EndElement();
    }

    internal void WritePathFigure(XpsPathFigure element)
    {
        this.writer.StartElement(StringTable.Lookup(-823214277));
        this.BeginElement(element);
        // IsClosed is compared against the false string and IsFilled against the true string.
        this.writer.WriteAttributeIfNotDefault(StringTable.Lookup(-823214294), element.IsClosed ? StringTable.Lookup(-823320569) : StringTable.Lookup(-823321647), StringTable.Lookup(-823321647), false);
        // The start point is formatted as an X,Y pair with the shared two-number pattern.
        this.writer.WriteAttribute(StringTable.Lookup(-823305207), string.Format(StringTable.Lookup(-823215292), NumberFormatter2.FormatDouble(element.StartPoint.X), NumberFormatter2.FormatDouble(element.StartPoint.Y)));
        this.writer.WriteAttributeIfNotDefault(StringTable.Lookup(-823224513), element.IsFilled ? StringTable.Lookup(-823320569) : StringTable.Lookup(-823321647), StringTable.Lookup(-823320569), false);
    }

    internal void FinishPathFigure(XpsPathFigure element)
    {
        this.EndElement();
        this.writer.EndElement();
    }

    internal void WriteArcSegment(XpsArcSegment element)
    {
        this.writer.StartElement(StringTable.Lookup(-823224532));
        // Arc segments skip BeginElement, so they carry no clip or transform and need no Finish
        // call.
        this.writer.WriteAttribute(StringTable.Lookup(-823214109), string.Format(StringTable.Lookup(-823215292), NumberFormatter2.FormatDouble(element.Point.X), NumberFormatter2.FormatDouble(element.Point.Y)));
        this.writer.WriteAttribute(StringTable.Lookup(-823216080), string.Format(StringTable.Lookup(-823215292), NumberFormatter2.FormatDouble(element.Size.Width), NumberFormatter2.FormatDouble(element.Size.Height)));
        this.writer.WriteAttribute(StringTable.Lookup(-823224353), NumberFormatter2.FormatFloat(element.RotationAngle));
        // IsLargeArc is always written, unlike the boolean attributes that are compared against a
        // default.
        this.writer.WriteAttribute(StringTable.Lookup(-823224373), element.IsLargeArc ? StringTable.Lookup(-823320569) : StringTable.Lookup(-823321647));
        this.writer.WriteAttributeIfNotDefault(StringTable.Lookup(-823224326), Enum.GetName(typeof (XpsSweepDirection), element.SweepDirection), Enum.GetName(typeof (XpsSweepDirection), XpsSweepDirection.Counterclockwise), true);
        this.WriteSegmentStroked(element);
        this.writer.EndElement();
    }

    internal void WritePolyLineSegment(XpsPolyLineSegment element)
    {
        this.writer.StartElement(StringTable.Lookup(-823224351));
        this.WritePolySegment(element);
        this.writer.EndElement();
    }

    internal void WritePolyBezierSegment(XpsPolyBezierSegment element)
    {
        this.writer.StartElement(StringTable.Lookup(-823224433));
        this.WritePolySegment(element);
        this.writer.EndElement();
    }

    internal void WritePolyQuadraticBezierSegment(XpsPolyQuadraticBezierSegment element)
    {
        this.writer.StartElement(StringTable.Lookup(-823224393));
        this.WritePolySegment(element);
        this.writer.EndElement();
    }

    private void WritePolySegment(XpsPathPolySegment element)
    {
        // An empty or null point list throws ArgumentException instead of writing an empty points
        // attribute.
        if (element.GetPoints() == null || element.GetPoints().Count == 0)
            throw new ArgumentException(string.Format(StringTable.Lookup(-823225258), StringTable.Lookup(-823225232), StringTable.Lookup(-823214277)));
        StringBuilder stringBuilder = new StringBuilder();
        foreach (PointF point in element.GetPoints())
            stringBuilder.Append(string.Format(StringTable.Lookup(-823225241), NumberFormatter2.FormatDouble(point.X), NumberFormatter2.FormatDouble(point.Y)));
        if (stringBuilder.Length > 0)
            this.writer.WriteAttribute(StringTable.Lookup(-823225232), stringBuilder.ToString().TrimEnd(' '));
        this.WriteSegmentStroked(element);
    }

    private void WriteSegmentStroked(XpsPathSegment element)
    {
        // IsStroked is compared against the true string.
        this.writer.WriteAttributeIfNotDefault(StringTable.Lookup(-823225324), element.IsStroked ? StringTable.Lookup(-823320569) : StringTable.Lookup(-823321647), StringTable.Lookup(-823320569), false);
    }

    internal void WriteMatrixAttribute(XpsMatrix element, string name)
    {
        this.writer.WriteAttribute(name, element.ToString());
    }

    internal void WriteSolidColorBrush(XpsSolidColorBrush element)
    {
        this.writer.StartElement(StringTable.Lookup(-823305125));
        // Only the color, plus opacity when below 1, is written before the element closes.
        this.writer.WriteAttribute(StringTable.Lookup(-823305151), element.Color.ToColorString());
        this.WriteBrushOpacity(element);
        this.writer.EndElement();
    }

    internal void WriteImageBrush(XpsImageBrush element)
    {
        this.writer.StartElement(StringTable.Lookup(-823304386));
        this.BeginElement(element);
        // Opened and closed in this one call, so its attribute list is pushed and popped at once
        // and no child element can follow.
        this.writer.WriteAttribute(StringTable.Lookup(-823304407), element.ImageSource);
        this.WriteTilingBrush(element);
        this.EndElement();
        this.writer.EndElement();
    }

    internal void WriteVisualBrush(XpsVisualBrush element)
    {
        // Left open for the caller's content; FinishVisualBrush closes it.
        this.writer.StartElement(StringTable.Lookup(-823220887));
        this.BeginElement(element);
        this.WriteTilingBrush(element);
    }

    internal void FinishVisualBrush(XpsVisualBrush element)
    {
        this.EndElement();
        this.writer.EndElement();
    }

    internal void WriteTilingBrush(XpsTilingBrush element)
    {
        // Viewbox and viewport each go out as four numbers, X, Y, Width and Height, through one
        // table pattern.
        this.writer.WriteAttribute(StringTable.Lookup(-823304229), string.Format(StringTable.Lookup(-823215238), NumberFormatter2.FormatDouble(element.Viewbox.X), NumberFormatter2.FormatDouble(element.Viewbox.Y), NumberFormatter2.FormatDouble(element.Viewbox.Width), NumberFormatter2.FormatDouble(element.Viewbox.Height)));
        this.writer.WriteAttribute(StringTable.Lookup(-823304247), string.Format(StringTable.Lookup(-823215238), NumberFormatter2.FormatDouble(element.Viewport.X), NumberFormatter2.FormatDouble(element.Viewport.Y), NumberFormatter2.FormatDouble(element.Viewport.Width), NumberFormatter2.FormatDouble(element.Viewport.Height)));
        this.writer.WriteAttributeIfNotDefault(StringTable.Lookup(-823304268), Enum.GetName(typeof (XpsTileMode), element.TileMode), Enum.GetName(typeof (XpsTileMode), XpsTileMode.None), false);
        // Brush and content units are always written as the strings the element supplies.
        this.writer.WriteAttribute(StringTable.Lookup(-823304194), element.GetBrushUnits());
        this.writer.WriteAttribute(StringTable.Lookup(-823304296), element.GetContentUnits());
        this.WriteBrushOpacity(element);
    }

    internal void WriteLinearGradientBrush(XpsLinearGradientBrush element)
    {
        this.writer.StartElement(StringTable.Lookup(-823305099));
        this.BeginElement(element);
        this.writer.WriteAttribute(StringTable.Lookup(-823305207), string.Format(StringTable.Lookup(-823215292), NumberFormatter2.FormatDouble(element.StartPoint.X), NumberFormatter2.FormatDouble(element.StartPoint.Y)));
        this.writer.WriteAttribute(StringTable.Lookup(-823305160), string.Format(StringTable.Lookup(-823215292), NumberFormatter2.FormatDouble(element.EndPoint.X), NumberFormatter2.FormatDouble(element.EndPoint.Y)));
        this.WriteGradientBrush(element);
    }

    internal void FinishLinearGradientBrush(XpsLinearGradientBrush element)
    {
        this.EndElement();
        this.writer.EndElement();
    }

    internal void WriteRadialGradientBrush(XpsRadialGradientBrush element)
    {
        this.writer.StartElement(StringTable.Lookup(-823225340));
        this.BeginElement(element);
        this.writer.WriteAttribute(StringTable.Lookup(-823229677), string.Format(StringTable.Lookup(-823215292), NumberFormatter2.FormatDouble(element.Center.X), NumberFormatter2.FormatDouble(element.Center.Y)));
        this.writer.WriteAttribute(StringTable.Lookup(-823225298), string.Format(StringTable.Lookup(-823215292), NumberFormatter2.FormatDouble(element.GradientOrigin.X), NumberFormatter2.FormatDouble(element.GradientOrigin.Y)));
        this.writer.WriteAttribute(StringTable.Lookup(-823225131), NumberFormatter2.FormatFloat(element.RadiusX));
        this.writer.WriteAttribute(StringTable.Lookup(-823225141), NumberFormatter2.FormatFloat(element.RadiusY));
        this.WriteGradientBrush(element);
    }

    internal void FinishRadialGradientBrush(XpsRadialGradientBrush element)
    {
        this.EndElement();
        this.writer.EndElement();
    }

    internal void WriteGradientBrushStart(XpsGradientBrush element, string name)
    {
        // Opens a child element named by appending a table suffix to the given name;
        // FinishGradientBrushStart closes it, so the caller writes the stops in between.
        this.writer.StartElement(name + StringTable.Lookup(-823225095));
    }

    internal void FinishGradientBrushStart(XpsGradientBrush element, string name) => this.writer.EndElement();

    internal void WriteGradientBrush(XpsGradientBrush element)
    {
        // The interpolation mode default is SRgbLinearInterpolation and the spread method default
        // is Pad.
        this.writer.WriteAttributeIfNotDefault(StringTable.Lookup(-823225116), Enum.GetName(typeof (XpsColorInterpolationMode), element.ColorInterpolationMode), Enum.GetName(typeof (XpsColorInterpolationMode), XpsColorInterpolationMode.SRgbLinearInterpolation), false);
        this.writer.WriteAttributeIfNotDefault(StringTable.Lookup(-823305175), Enum.GetName(typeof (XpsSpreadMethod), element.SpreadMethod), Enum.GetName(typeof (XpsSpreadMethod), XpsSpreadMethod.Pad), false);
        this.writer.WriteAttribute(StringTable.Lookup(-823305185), element.GetMappingMode());
        this.WriteBrushOpacity(element);
    }

    internal void WriteBrushOpacity(XpsBrush element)
    {
        // Opacity of 1 or more is left out.
        if (element.Opacity >= 1f)
            return;
        this.writer.WriteAttribute(StringTable.Lookup(-823304283), NumberFormatter2.FormatFloat(element.Opacity));
    }

    internal void WriteGradientStop(XpsGradientStop element)
    {
        this.writer.StartElement(StringTable.Lookup(-823305079));
        this.writer.WriteAttribute(StringTable.Lookup(-823305151), element.Color.ToColorString());
        // Color and offset are always written for each stop.
        this.writer.WriteAttribute(StringTable.Lookup(-823305030), NumberFormatter2.FormatFloat(element.Offset));
        this.writer.EndElement();
    }

    private void BeginElement(XpsElement element)
    {
        // The list is pushed before anything is written, because WritePathData and the transform
        // steps add names to it through Peek.
        this.writtenAttributes.Push(new List<string>());
        // The clip is written as path data only when WritePathData can flatten it; otherwise its
        // name is not recorded.
        if (element is IClippable && ((IClippable) element).Clip != null)
            this.WritePathData(((IClippable) element).Clip, StringTable.Lookup(-823221120), true);
        if (element is IRenderTransformable && ((IRenderTransformable) element).RenderTransform != null)
        {
            // The name is recorded before the matrix is written; both transforms go out as
            // attributes whenever present.
            this.writtenAttributes.Peek().Add(StringTable.Lookup(-823221002));
            this.WriteMatrixAttribute(((IRenderTransformable) element).RenderTransform, StringTable.Lookup(-823221002));
        }
        if (!(element is ITransformable) || ((ITransformable) element).Transform == null)
            return;
        this.writtenAttributes.Peek().Add(StringTable.Lookup(-823304316));
        this.WriteMatrixAttribute(((ITransformable) element).Transform, StringTable.Lookup(-823304316));
    }

    /// <summary>
    /// Pops without any check, so every call must match one BeginElement.
    /// </summary>
    private void EndElement() => this.writtenAttributes.Pop();

    internal bool WriteResourceOnce<T>(ElementCollection<T> element) where T : XpsElement
    {
        // Checks the list of the innermost open element; with no BeginElement open, Peek on the
        // empty stack throws InvalidOperationException.
        bool isNew = !this.IsResourceWritten(element.GetTagName());
        if (isNew)
            this.writer.StartElement(this.writer.GetPrefixStack().Peek() + StringTable.Lookup(-823351853) + element.GetTagName());
        return isNew;
    }

    internal void FinishResource<T>(ElementCollection<T> element) where T : XpsElement
    {
        this.writer.EndElement();
    }

    private void WritePathData(XpsPathGeometry element, string name, bool xps)
    {
        // An empty geometry gets a figure at the origin added to the element itself, so the
        // caller's geometry is changed.
        if (element.Count == 0)
            element.Add(new XpsPathFigure((DocumentContext2) null, PointF.Empty, false));
        // With xps set, a geometry with its own transform is left out and nothing is recorded.
        if (xps && element.Transform != null)
            return;
        PointF lastStartPoint = PointF.Empty;
        StringBuilder stringBuilder = new StringBuilder();
        foreach (XpsPathFigure pathFigure in element.PathFigures)
        {
            // One unfilled figure, or one figure with an unstroked segment, abandons the whole
            // attribute and records nothing.
            if (!pathFigure.IsFilled)
                return;
            string data;
            if (!this.TryBuildFigureData(pathFigure, out data, ref lastStartPoint))
                return;
            stringBuilder.Append(data).Append(' ');
        }
        // A table prefix is added only for a non-EvenOdd fill rule and only when the geometry has
        // no transform.
        string str1 = element.Transform != null ? string.Empty : (element.FillRule == XpsFillRule.EvenOdd ? string.Empty : StringTable.Lookup(-823219275));
        // Recorded before writing so that IsResourceWritten reports this property as written.
        this.writtenAttributes.Peek().Add(name);
        this.writer.WriteAttribute(name, str1 + stringBuilder.ToString().TrimEnd(' '));
    }

    private bool TryBuildFigureData(XpsPathFigure element, out string data, ref PointF lastStartPoint)
    {
        data = null;
        StringBuilder stringBuilder = new StringBuilder();
        // Relative figures use the relative start command and subtract the previous figure's
        // start: a previous start of (10,20) and a start of (15,25) give 5,5.
        string str = element.IsRelative() ? StringTable.Lookup(-823288073) : StringTable.Lookup(-823287933);
        PointF startPoint = element.StartPoint;
        float x = startPoint.X - (element.IsRelative() ? lastStartPoint.X : 0f);
        startPoint = element.StartPoint;
        float y = startPoint.Y - (element.IsRelative() ? lastStartPoint.Y : 0f);
        PointF pointF = new PointF(x, y);
        stringBuilder.Append(str).Append(NumberFormatter2.FormatDouble(pointF.X)).Append(',').Append(NumberFormatter2.FormatDouble(pointF.Y)).Append(' ');
        // Later segments and figures are measured from this start, and GetSegmentData may advance
        // it by ref.
        lastStartPoint = element.StartPoint;
        foreach (XpsPathSegment segment in element.Segments)
        {
            if (!segment.IsStroked)
                return false;
            // The figure's start command is passed as previous, so a segment command equal to it
            // is left out.
            string segmentName = this.GetSegmentCommand(segment, str, lastStartPoint);
            stringBuilder.Append(segment.GetSegmentData(segmentName, ref lastStartPoint)).Append(' ');
        }
        if (element.IsClosed)
        {
            // Closing returns the current point to the figure's start, so the next relative figure
            // is measured from there.
            lastStartPoint = element.StartPoint;
            stringBuilder.Append('Z');
        }
        data = stringBuilder.ToString();
        return true;
    }

    private string GetSegmentCommand(XpsPathSegment segment, string previous, PointF lastStartPoint)
    {
        // The command is chosen by segment type and relativity; any other segment type keeps the
        // empty string.
        string empty = string.Empty;
        if (segment is XpsPolyLineSegment)
        {
            if (((XpsPolyLineSegment) segment).GetPoints().Count == 1)
            {
                PointF point = ((XpsPolyLineSegment) segment).GetPoints()[0];
                if (point.X.Equals(lastStartPoint.X))
                    empty = segment.IsRelative() ? StringTable.Lookup(-823288177) : StringTable.Lookup(-823288741);
                if (point.Y.Equals(lastStartPoint.Y))
                    empty = segment.IsRelative() ? StringTable.Lookup(-823288257) : StringTable.Lookup(-823287861);
            }
            empty = segment.IsRelative() ? StringTable.Lookup(-823288081) : StringTable.Lookup(-823287877);
        }
        else if (segment is XpsPolyBezierSegment)
            empty = segment.IsRelative() ? StringTable.Lookup(-823288153) : StringTable.Lookup(-823288717);
        else if (segment is XpsPolyQuadraticBezierSegment)
            empty = segment.IsRelative() ? StringTable.Lookup(-823288105) : StringTable.Lookup(-823287837);
        else if (segment is XpsArcSegment)
            empty = segment.IsRelative() ? StringTable.Lookup(-823287977) : StringTable.Lookup(-823288733);
        // Returns an empty string when the command equals previous, so the repeat is left out.
        if (empty == previous)
            return string.Empty;
        return empty;
    }

    private void WriteBrushAttribute(XpsBrush element, string name)
    {
        // Translucent and non-solid brushes are not written here and leave no record, so
        // IsResourceWritten reports them as not written.
        if (element.Opacity < 1f)
            return;
        XpsSolidColorBrush xpsSolidColorBrush = element as XpsSolidColorBrush;
        if (xpsSolidColorBrush == null)
            return;
        this.writtenAttributes.Peek().Add(name);
        this.writer.WriteAttribute(name, xpsSolidColorBrush.Color.ToColorString());
    }

    /// <summary>
    /// Checks only the list of the innermost open element.
    /// </summary>
    internal bool IsResourceWritten(string name) => this.writtenAttributes.Peek().Contains(name);
}
