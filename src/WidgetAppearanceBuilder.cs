/*
 * Builds the appearances of form widgets (text field, check box, combo box, radio button and push
 * button) as AppearanceStream trees of GlyphPath and TextBlock2 children. Shared helpers create
 * closed rectangle paths for fills, borders and clips. The decoration flag from the options gates
 * backgrounds, borders and the radio outline circle. Text, check marks, arrows, radio dots and
 * clips are added whatever its value. Before a border or clip is drawn, the rectangle is widened
 * by half the border width.
 */
using System.Drawing;

/// <summary>
/// Builds appearance streams for form field widgets.
/// </summary>
internal sealed class WidgetAppearanceBuilder
{
    //
    private AppearanceOptions options;

    /// <summary>
    /// Only the decoration flag of its rendering settings is ever read.
    /// </summary>
    public WidgetAppearanceBuilder(AppearanceOptions options)
    {
        this.options = options;
    }

    /// <summary>
    /// Fixed colours shared by every widget: field background, box background, border, and text and
    /// marks.
    /// </summary>
    private static readonly Color2 FieldFillColor  = Color2.Window;
    private static readonly Color2 BoxFillColor    = Color2.Control;
    private static readonly Color2 BorderColor     = Color2.ControlDark;
    private static readonly Color2 ForegroundColor = Color2.WindowText;

    /// <summary>
    /// Each side of the rectangle grows by half this width before the border is stroked, so a
    /// stroke of width 1 has its inner edge on the edge of the filled area.
    /// </summary>
    private static readonly float BorderWidth = 1f;

    /// <summary>
    /// Creates a closed rectangular path.
    /// </summary>
    private GlyphPath CreateRectanglePath(RectangleF targetRect)
    {
        // One closed rectangular figure; the same shape serves as fill, border and clip.
        GlyphPath path = new GlyphPath();
        BezierSegment figure = new BezierSegment();
        figure.SetRectangle(targetRect);
        figure.SetClosed(true);
        path.AddChild(figure);
        return path;
    }

    /// <summary>
    /// Draws a border around the given rectangle.
    /// </summary>
    private void DrawBorder(AppearanceStream appearance, RectangleF targetRect)
    {
        if (!options.GetRenderingSettings().IsDecorationEnabled())
            return;

        GlyphPath path = CreateRectanglePath(targetRect);
        path.SetBrush(new StrokeStyle(BorderColor, BorderWidth));
        appearance.AddChild(path);
    }

    /// <summary>
    /// Fills the given rectangle with a color.
    /// </summary>
    private void FillBackground(AppearanceStream appearance, RectangleF targetRect, Color2 color)
    {
        if (!options.GetRenderingSettings().IsDecorationEnabled())
            return;

        GlyphPath path = CreateRectanglePath(targetRect);
        // The fill colour is set as the path's source and no stroke is given, so only the interior
        // is painted.
        path.SetFontSource(new BrushSource(color));
        appearance.AddChild(path);
    }

    /// <summary>
    /// Creates a triangle that marks a drop-down list.
    /// </summary>
    private void DrawDropDownArrow(AppearanceStream appearance, PointF targetPoint)
    {
        GlyphPath path = new GlyphPath(new StrokeStyle(ForegroundColor));
        path.SetFontSource(new BrushSource(ForegroundColor));

        BezierSegment figure = new BezierSegment();
        // The triangle spans a 4 by 4 box with its apex at y = 4. Shifting it by -2 on both axes
        // centres that box on the target point.
        figure.SetPoints(new PointF[] { new PointF(0f, 0f), new PointF(4f, 0f), new PointF(2f, 4f) });
        figure.SetClosed(true);
        path.AddChild(figure);

        path.SetTransform(new AffineMatrix2(1f, 0f, 0f, 1f, targetPoint.X - 2f, targetPoint.Y - 2f));
        appearance.AddChild(path);
    }

    /// <summary>
    /// Creates a check mark of the given size.
    /// </summary>
    private void DrawCheckMark(AppearanceStream appearance, PointF anchorPosition, float size)
    {
        // The stroke width is 20% of the size, so size 10 gives width 2 and points (2,5), (4,8),
        // (8,2). The figure is left open, forming a two-segment tick.
        GlyphPath anchor = new GlyphPath(new StrokeStyle(ForegroundColor, size * 0.2f));

        BezierSegment figure = new BezierSegment();
        figure.SetPoints(new PointF[] {
            new PointF(size * 0.2f, size * 0.5f),
            new PointF(size * 0.4f, size * 0.8f),
            new PointF(size * 0.8f, size * 0.2f) });
        anchor.AddChild(figure);

        anchor.SetTransform(new AffineMatrix2(1f, 0f, 0f, 1f, anchorPosition.X, anchorPosition.Y));
        appearance.AddChild(anchor);
    }

    /// <summary>
    /// Clips the appearance to the slightly enlarged rectangle.
    /// </summary>
    private void ApplyClip(AppearanceStream appearance, RectangleF targetRect)
    {
        // The rectangle grows by 1 on every side, so it becomes 2 wider and 2 taller. Because
        // RectangleF is a struct, this changes only the local copy and not the caller's rectangle.
        targetRect.Inflate(1f, 1f);
        appearance.SetClipPath(CreateRectanglePath(targetRect));
    }

    /// <summary>
    /// Creates a circle of four Bezier curves around the given center.
    /// </summary>
    private static void DrawCircle(float centerX, float centerY, float radius, AppearanceStream appearance, FontSource2 fill)
    {
        // The standard cubic Bezier factor: control points at 0.55228 of the radius make each
        // curve a close quarter circle.
        const float kappa = 0.55228f;

        // The outline is always 0.7 wide in the border colour, and this includes the smaller
        // checked dot.
        GlyphPath path = new GlyphPath(new StrokeStyle(BorderColor, 0.7f));
        path.SetTransform(new AffineMatrix2(1f, 0f, 0f, 1f, centerX, centerY));

        BezierSegment figure = new BezierSegment();
        figure.SetClosed(true);
        path.AddChild(figure);

        // Four quarter arcs go from (0,r) to (r,0), (0,-r), (-r,0) and back to (0,r). Each one
        // starts where the previous one ends, so the figure closes.
        figure.AddChild(new QuadPath(
            new PointF(0f, radius),
            new PointF(radius * kappa, radius),
            new PointF(radius, radius * kappa),
            new PointF(radius, 0f)));

        figure.AddChild(new QuadPath(
            new PointF(radius, 0f),
            new PointF(radius, -radius * kappa),
            new PointF(radius * kappa, -radius),
            new PointF(0f, -radius)));

        figure.AddChild(new QuadPath(
            new PointF(0f, -radius),
            new PointF(-radius * kappa, -radius),
            new PointF(-radius, -radius * kappa),
            new PointF(-radius, 0f)));

        figure.AddChild(new QuadPath(
            new PointF(-radius, 0f),
            new PointF(-radius, radius * kappa),
            new PointF(-radius * kappa, radius),
            new PointF(0f, radius)));

        path.SetFontSource(fill);
        appearance.AddChild(path);
    }

    /// <summary>
    /// Builds the appearance of a text field.
    /// </summary>
    internal AppearanceStream BuildTextFieldAppearance(ResourceEntry4 field)
    {
        AppearanceStream appearance = new AppearanceStream();
        RectangleF rect = field.GetRectangle();
        // Trims 1.75 from each horizontal side; for example, a width of 100 at X becomes 96.5
        // starting at X + 1.75.
        rect.X += 1.75f;
        rect.Width -= 3.5f;
        FillBackground(appearance, rect, FieldFillColor);

        if (!string.IsNullOrEmpty(field.GetText()))
        {
            if (field.IsMultiline())
            {
                // Splitting on CR and LF separately makes a CRLF pair produce an empty string
                // between them. That empty string still advances the line index, so it leaves a
                // blank line.
                string[] lines = field.GetText().Split(new char[] { '\r', '\n', '\u2029' });
                float lineHeight = field.GetFont().GetAscent() + field.GetFont().GetDescent();
                // Without a positive spacing, the spacing is ascent plus descent plus 1; an ascent
                // of 9 and a descent of 3 give 13.
                float lineSpacing = field.GetLineSpacing() > 0f ? field.GetLineSpacing() : lineHeight + 1f;
                int lineIndex = 0;
                foreach (string line in lines)
                {
                    TextBlock2 text = new TextBlock2(field.GetFont(), ForegroundColor, ForegroundColor, new PointF(0f, 0f), line, rect.Size, 0f);
                    // The index is raised before it is used, so the first baseline sits at Y +
                    // spacing - descent, for example Y + 13 - 3 = Y + 10.
                    lineIndex++;
                    text.SetFillStyle(new AffineMatrix2(1f, 0f, 0f, 1f,
                        rect.Location.X + 1f,
                        rect.Location.Y + lineSpacing * lineIndex - field.GetFont().GetDescent()));
                    appearance.AddChild(text);
                }
            }
            else
            {
                TextBlock2 text = new TextBlock2(field.GetFont(), ForegroundColor, ForegroundColor, new PointF(0f, 0f), field.GetText(), rect.Size, 0f);
                // Centres the line vertically using the field's own height rather than the trimmed
                // rect. Height 20, ascent 9 and descent 3 give a baseline at Y + 10 + 3.
                text.SetFillStyle(new AffineMatrix2(1f, 0f, 0f, 1f,
                    rect.Location.X + 1f,
                    rect.Location.Y + field.GetSize().Height / 2f + (field.GetFont().GetAscent() - field.GetFont().GetDescent()) / 2f));
                appearance.AddChild(text);
            }
        }

        // The widening comes after the text is placed, so the text still uses the inner rectangle.
        float inflate = BorderWidth / 2f;
        rect.Inflate(inflate, inflate);
        DrawBorder(appearance, rect);
        ApplyClip(appearance, rect);
        return appearance;
    }

    /// <summary>
    /// Builds the appearance of a check box.
    /// </summary>
    internal AppearanceStream BuildCheckBoxAppearance(CheckBoxData checkBox)
    {
        AppearanceStream appearance = new AppearanceStream();
        // The box is a square of side GetSize, placed at the check box position.
        RectangleF box = new RectangleF(checkBox.GetPosition(), new SizeF(checkBox.GetSize(), checkBox.GetSize()));
        FillBackground(appearance, box, BoxFillColor);
        DrawBorder(appearance, box);
        if (checkBox.IsChecked())
        {
            // The check mark is anchored at the position used for the box.
            DrawCheckMark(appearance, new PointF(box.X, box.Y), checkBox.GetSize());
        }
        return appearance;
    }

    /// <summary>
    /// Builds the appearance of a combo box.
    /// </summary>
    internal AppearanceStream BuildComboBoxAppearance(ArcOperation comboBox)
    {
        AppearanceStream appearance = new AppearanceStream();
        RectangleF rect = comboBox.GetRectangle();
        // Grows the rectangle by 2 on top and bottom, moving Y up 2 and adding 4 to the height.
        rect.Inflate(0f, 2f);
        FillBackground(appearance, rect, FieldFillColor);

        // Text is drawn only for a selected index inside the item list; -1 or an index out of
        // range leaves the field empty.
        if (comboBox.GetSelectedIndex() >= 0 && comboBox.GetSelectedIndex() < comboBox.GetItems().Count)
        {
            TextBlock2 text = new TextBlock2(comboBox.GetFont(), ForegroundColor, ForegroundColor, new PointF(0f, 0f), comboBox.GetItems()[comboBox.GetSelectedIndex()], rect.Size, 0f);
            text.SetFillStyle(new AffineMatrix2(1f, 0f, 0f, 1f,
                rect.Location.X + 1f,
                rect.Location.Y + comboBox.GetSize().Height / 2f + (comboBox.GetFont().GetAscent() - comboBox.GetFont().GetDescent()) / 2f));
            appearance.AddChild(text);
        }

        DrawBorder(appearance, rect);
        // The arrow is centred 8 units left of the right edge, at half the height.
        DrawDropDownArrow(appearance, new PointF(rect.Right - 8f, rect.Y + rect.Height / 2f));
        ApplyClip(appearance, rect);
        return appearance;
    }

    /// <summary>
    /// Builds the appearance of a radio button.
    /// </summary>
    internal AppearanceStream BuildRadioButtonAppearance(LabeledPoint3 radioButton)
    {
        AppearanceStream appearance = new AppearanceStream();
        float radius = radioButton.GetSize() / 2f;
        if (options.GetRenderingSettings().IsDecorationEnabled())
        {
            DrawCircle(radioButton.GetPosition().X + radius, radioButton.GetPosition().Y + radius, radius, appearance, new BrushSource(BoxFillColor));
        }
        if (radioButton.IsChecked())
        {
            // The dot radius is 0.428 of the outer radius; size 14 gives an outer radius of 7 and
            // a dot radius of about 3.
            float dotRadius = radius * 0.428f;
            DrawCircle(radioButton.GetPosition().X + radius, radioButton.GetPosition().Y + radius, dotRadius, appearance, new BrushSource(ForegroundColor));
        }
        return appearance;
    }

    /// <summary>
    /// Builds the appearance of a push button.
    /// </summary>
    internal AppearanceStream BuildButtonAppearance(PushButtonData button)
    {
        AppearanceStream appearance = new AppearanceStream();
        RectangleF rect = button.GetRectangle();
        // The border and the clip use the rectangle moved to the origin. The translation to the
        // button's location is set on the appearance only when there is content.
        rect.X = 0f;
        rect.Y = 0f;
        if (button.HasContent())
        {
            appearance.SetTransform(new AffineMatrix2(1f, 0f, 0f, 1f, button.GetRectangle().X, button.GetRectangle().Y));
            appearance.AddChild(button.GetContent());
        }

        float inflate = BorderWidth / 2f;
        rect.Inflate(inflate, inflate);
        DrawBorder(appearance, rect);
        ApplyClip(appearance, rect);
        return appearance;
    }
}
