/*
 * Paints a scene on a GDI+ surface by keeping three stacks in step: saved graphics states, the
 * effective group opacity, and recorders for glyph paths under construction. Render must run
 * first, because every visit reads the stored surface. Segments reach a recorder only while a
 * glyph path is open, and that path is painted when it is left. Form widgets are turned into
 * appearance nodes and drawn through this same visitor, so they use the same stacks.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;

/// <summary>
/// Draws a scene onto a GDI+ surface. Nodes call Enter/Leave; each is handed to the matching
/// Visit/Leave here, which subclasses may override. Groups and paths push the graphics state and
/// apply their transform, clip and opacity; paths are filled, then stroked, when they are left.
/// Page coordinates are points: a page maps points to the device at the surface's resolution.
/// </summary>
internal class RenderVisitorBase : ElementVisitor
{
    /// <summary>
    /// Passed to each widget appearance builder; the constructor replaces a null value with default
    /// options.
    /// </summary>
    private readonly AppearanceOptions options;
    private Graphics graphics;
    /// <summary>
    /// Every push is matched by one pop, in reverse order; pages pop without restoring.
    /// </summary>
    private readonly Stack<System.Drawing.Drawing2D.GraphicsState> states = new Stack<System.Drawing.Drawing2D.GraphicsState>();
    /// <summary>
    /// The top entry is the opacity now in effect, already multiplied through all enclosing groups;
    /// the bottom entry is 1.
    /// </summary>
    private readonly Stack<float> opacities = new Stack<float>();
    /// <summary>
    /// The top entry collects the figures of the innermost glyph path being visited; segments are
    /// dropped while it is empty.
    /// </summary>
    private readonly Stack<PathRecorder> paths = new Stack<PathRecorder>();

    public RenderVisitorBase() : this(null)
    {
    }

    public RenderVisitorBase(AppearanceOptions options)
    {
        this.options = options ?? new AppearanceOptions();
        // Seeds the stack so Peek always has a value, even outside any group.
        opacities.Push(1f);
    }

    protected Graphics GetGraphics()
    {
        return graphics;
    }

    /// <summary>
    /// Renders a node, usually a page, onto the surface.
    /// </summary>
    public void Render(ContentNode node, Graphics target)
    {
        // Stored before dispatch because every Visit method draws on this field; one visitor
        // renders onto one surface at a time.
        graphics = target;
        node.Render(this);
    }

    #region Dispatch from the scene nodes
    public override void Enter(BoxSize page) { Visit(page); }
    public override void Enter(AppearanceStream canvas) { Visit(canvas); }
    public override void Enter(TextBlock2 textBlock) { Visit(textBlock); }
    public override void Enter(GlyphPath glyphPath) { Visit(glyphPath); }
    public override void Enter(BezierSegment segment) { Visit(segment); }
    public override void Enter(Polyline polyline) { Visit(polyline); }
    public override void Enter(QuadPath quadPath) { Visit(quadPath); }
    public override void Enter(ImageTile tile) { Visit(tile); }
    public override void Enter(LineElement line) { Visit(line); }
    public override void Enter(LabeledPoint2 point) { Visit(point); }
    public override void Enter(ResourceEntry4 field) { Visit(field); }
    public override void Enter(CheckBoxData checkBox) { Visit(checkBox); }
    public override void Enter(ArcOperation comboBox) { Visit(comboBox); }
    public override void Enter(LabeledPoint3 radioButton) { Visit(radioButton); }
    public override void Enter(PushButtonData button) { Visit(button); }
    #endregion

    #region Pages and groups
    /// <summary>
    /// Maps points to device pixels at the surface's resolution (96 dpi gives 4/3).
    /// </summary>
    public virtual void Visit(BoxSize page)
    {
        states.Push(graphics.Save());
        // For example, 144 dpi gives a factor of 2, so 10 points become 20 pixels. Prepend makes
        // the scale apply to coordinates before any transform already on the surface.
        graphics.ScaleTransform(graphics.DpiX / 72f, graphics.DpiY / 72f, MatrixOrder.Prepend);
    }

    /// <summary>
    /// The page's scale stays on the surface, so callers can map points to its pixels afterwards.
    /// </summary>
    public override void Leave(BoxSize page)
    {
        // Drops the saved state without restoring it, so the stack stays balanced while the scale
        // is kept.
        states.Pop();
    }

    public virtual void Visit(AppearanceStream canvas)
    {
        states.Push(graphics.Save());
        // Clamps the group's own opacity to 0–1 and multiplies it by the parent's: a parent at 0.5
        // with a child at 0.8 gives 0.4, and a child at 1.5 gives 0.5.
        opacities.Push(opacities.Peek() * Math.Max(0f, Math.Min(1f, canvas.GetOpacity())));
        ApplyTransformAndClip(canvas.GetTransform(), canvas.GetClipPath());
    }

    public override void Leave(AppearanceStream canvas)
    {
        // Pops in the reverse order of Visit, and the restore removes the group's transform and
        // clip.
        opacities.Pop();
        graphics.Restore(states.Pop());
    }

    #endregion

    #region Paths
    public virtual void Visit(GlyphPath glyphPath)
    {
        // Pushes the state that RestoreItemState pops at the end of Leave, after the fill and
        // stroke.
        SaveItemState((IVisitable)glyphPath);
        // Figures are collected in the path's own coordinates; the transform is on the surface.
        paths.Push(new PathRecorder(false));
        // Opens the recorder's figure for this path, so the segments visited next are added to it.
        paths.Peek().Enter(glyphPath);
    }

    /// <summary>
    /// Fills the collected figures, then strokes them, so the stroke lies over the fill.
    /// </summary>
    public override void Leave(GlyphPath glyphPath)
    {
        using (PathRecorder recorder = paths.Pop())
        {
            recorder.Leave(glyphPath);
            GraphicsPath outline = recorder.GetPath();
            // An outline with no points is neither filled nor stroked.
            if (outline.PointCount > 0)
            {
                // The fill comes from the font source; a null brush is skipped rather than drawn.
                if (HasInk(glyphPath.GetFontSource()))
                {
                    using (Brush brush = BrushCloner.CreateBrush(glyphPath.GetFontSource(), true))
                    {
                        if (brush != null)
                        {
                            FillPath(brush, outline);
                        }
                    }
                }
                // The stroke is drawn only when the stroke object exists and its own fill source
                // gives ink.
                if (glyphPath.GetBrush() != null && HasInk(glyphPath.GetBrush().GetBrush()))
                {
                    using (Pen pen = PenFactory.CreatePen(glyphPath.GetBrush()))
                    {
                        if (pen != null)
                        {
                            StrokePath(pen, outline);
                        }
                    }
                }
            }
        }
        RestoreItemState((IVisitable)glyphPath);
    }

    public virtual void Visit(BezierSegment segment)
    {
        // Segments outside any glyph path have no recorder and are ignored.
        if (paths.Count > 0)
        {
            paths.Peek().Enter(segment);
        }
    }

    public override void Leave(BezierSegment segment)
    {
        if (paths.Count > 0)
        {
            paths.Peek().Leave(segment);
        }
    }

    public virtual void Visit(Polyline polyline)
    {
        if (paths.Count > 0)
        {
            paths.Peek().Enter(polyline);
        }
    }

    public virtual void Visit(QuadPath quadPath)
    {
        if (paths.Count > 0)
        {
            paths.Peek().Enter(quadPath);
        }
    }
    #endregion

    #region Text, images and markers
    public virtual void Visit(TextBlock2 textBlock)
    {
        Render(textBlock);
    }

    /// <summary>
    /// Draws the run with the GDI+ text renderer in the run's font, at its baseline origin.
    /// </summary>
    public virtual void Render(TextBlock2 textBlock)
    {
        FontInfo info = textBlock.GetContainer();
        // Runs below 0.1 points or without ink return before SaveItemState, so no state is pushed
        // that would have to be popped.
        if (info.GetSize() < 0.1f || !HasInk(textBlock.GetStartNode()))
        {
            return;
        }
        SaveItemState((IVisitable)textBlock);
        using (Brush brush = BrushCloner.CreateBrush(textBlock.GetStartNode(), true))
        using (Font font = new Font(info.GetFamilyName(), info.GetSize(), info.GetStyle(), GraphicsUnit.Point))
        {
            if (brush != null)
            {
                PointF origin = new PointF(textBlock.GetLeftEdge(), textBlock.GetTopEdge());
                // GenericTypographic leaves out the padding that the default GDI+ layout adds
                // around text.
                graphics.DrawString(textBlock.GetText(), font, ApplyOpacity(brush), origin, StringFormat.GenericTypographic);
            }
        }
        RestoreItemState((IVisitable)textBlock);
    }

    public virtual void Visit(ImageTile tile)
    {
        // An empty tile is skipped before any state is pushed.
        if (tile.GetData() == null || tile.GetData().Length == 0)
        {
            return;
        }
        states.Push(graphics.Save());
        if (tile.GetTransform() != null)
        {
            // The tile's transform is prepended, so its bounds are read in the tile's own space.
            graphics.MultiplyTransform(MatrixConverter.Convert(tile.GetTransform()), MatrixOrder.Prepend);
        }
        using (MemoryStream stream = new MemoryStream(tile.GetData()))
        using (Image image = Image.FromStream(stream))
        {
            // Without a crop the whole image is the source, in pixels.
            RectangleF source = ImageData.IsNullOrEmpty(tile.GetCrop())
                ? new RectangleF(0f, 0f, image.Width, image.Height)
                : tile.GetCrop().ToRectangleF();
            float opacity = opacities.Peek();
            if (opacity < 1f)
            {
                using (System.Drawing.Imaging.ImageAttributes attributes = new System.Drawing.Imaging.ImageAttributes())
                {
                    System.Drawing.Imaging.ColorMatrix matrix = new System.Drawing.Imaging.ColorMatrix();
                    // Matrix33 scales each pixel's alpha by the group opacity, so 0.5 halves it.
                    matrix.Matrix33 = opacity;
                    attributes.SetColorMatrix(matrix);
                    RectangleF area = tile.GetBounds();
                    // Gives the upper-left, upper-right and lower-left corners, because the
                    // DrawImage overload that takes image attributes with a float source rectangle
                    // needs a destination as points.
                    PointF[] corners = new PointF[] { area.Location, new PointF(area.Right, area.Top), new PointF(area.Left, area.Bottom) };
                    graphics.DrawImage(image, corners, source, GraphicsUnit.Pixel, attributes);
                }
            }
            else
            {
                graphics.DrawImage(image, tile.GetBounds(), source, GraphicsUnit.Pixel);
            }
        }
        // Restores the state pushed above, removing the tile's transform.
        graphics.Restore(states.Pop());
    }

    /// <summary>
    /// A marker has no ink of its own.
    /// </summary>
    public virtual void Visit(LineElement line)
    {
    }

    public virtual void Visit(LabeledPoint2 point)
    {
    }
    #endregion

    #region Form widgets
    public virtual void Visit(ResourceEntry4 field)
    {
        // Each widget gets a new builder, and the appearance it builds is drawn through this
        // visitor, so it goes through the same dispatch, stacks and opacity.
        new WidgetAppearanceBuilder(options).BuildTextFieldAppearance(field).Render(this);
    }

    public virtual void Visit(CheckBoxData checkBox)
    {
        new WidgetAppearanceBuilder(options).BuildCheckBoxAppearance(checkBox).Render(this);
    }

    public virtual void Visit(ArcOperation comboBox)
    {
        new WidgetAppearanceBuilder(options).BuildComboBoxAppearance(comboBox).Render(this);
    }

    public virtual void Visit(LabeledPoint3 radioButton)
    {
        new WidgetAppearanceBuilder(options).BuildRadioButtonAppearance(radioButton).Render(this);
    }

    public virtual void Visit(PushButtonData button)
    {
        new WidgetAppearanceBuilder(options).BuildButtonAppearance(button).Render(this);
    }
    #endregion

    #region Drawing helpers
    /// <summary>
    /// Opens the drawing state of a path or text run: its transform, then its clip path.
    /// Paired with RestoreItemState.
    /// </summary>
    protected void SaveItemState(IVisitable item)
    {
        // Pushed for any item, even one that is neither path nor text, so the pop in
        // RestoreItemState always matches.
        states.Push(graphics.Save());
        GlyphPath path = item as GlyphPath;
        if (path != null)
        {
            ApplyTransformAndClip(path.GetTransform(), path.GetParentGroup());
            // Returns here so a glyph path is not also tested as a text run.
            return;
        }
        TextBlock2 text = item as TextBlock2;
        if (text != null)
        {
            // For a text run, GetFillStyle gives the transform and GetLineStyle gives the clip
            // path.
            ApplyTransformAndClip(text.GetFillStyle(), text.GetLineStyle());
        }
    }

    protected void RestoreItemState(IVisitable item)
    {
        // Ignores the item and pops the latest state, so saves and restores must nest.
        graphics.Restore(states.Pop());
    }

    /// <summary>
    /// True when the fill gives ink: it exists, and a solid colour is not fully transparent.
    /// </summary>
    protected bool HasInk(FontSource2 source)
    {
        // A group opacity of 0 makes every fill give no ink, whatever its colour.
        if (source == null || opacities.Peek() <= 0f)
        {
            return false;
        }
        BrushSource solid = source as BrushSource;
        // Only solid colours are checked; any other source type counts as ink. A colour with alpha
        // 0 gives none.
        return solid == null || solid.GetColor().GetAlpha() > 0;
    }

    protected void FillPath(Brush brush, GraphicsPath path)
    {
        // The brush is changed in place, so callers pass brushes they own and dispose.
        graphics.FillPath(ApplyOpacity(brush), path);
    }

    protected void StrokePath(Pen pen, GraphicsPath path)
    {
        float opacity = opacities.Peek();
        if (opacity < 1f && pen.PenType == PenType.SolidColor)
        {
            // Only solid-colour pens are faded: alpha 200 at opacity 0.5 becomes 100, and the cast
            // truncates, so 255 at 0.3 gives 76. Other pen types draw at full strength.
            pen.Color = Color.FromArgb((int)(pen.Color.A * opacity), pen.Color);
        }
        graphics.DrawPath(pen, path);
    }

    private void ApplyTransformAndClip(AffineMatrix2 transform, GlyphPath clip)
    {
        if (!AffineMatrix2.IsNullOrIdentity(transform))
        {
            // Prepending applies the item's matrix to its coordinates before the group and page
            // transforms already on the surface.
            graphics.MultiplyTransform(MatrixConverter.Convert(transform), MatrixOrder.Prepend);
        }
        if (clip != null)
        {
            using (PathRecorder recorder = new PathRecorder())
            {
                clip.Render(recorder);
                // Intersect narrows the existing clip, so nested clips combine, and the clip is
                // undone when the saved state is restored.
                graphics.SetClip(recorder.GetPath(), CombineMode.Intersect);
            }
        }
    }

    /// <summary>
    /// Scales a solid or gradient brush's alpha by the current group opacity, in place.
    /// </summary>
    private Brush ApplyOpacity(Brush brush)
    {
        float opacity = opacities.Peek();
        // At full opacity the brush is returned untouched.
        if (opacity >= 1f)
        {
            return brush;
        }
        SolidBrush solid = brush as SolidBrush;
        if (solid != null)
        {
            solid.Color = Color.FromArgb((int)(solid.Color.A * opacity), solid.Color);
            return brush;
        }
        LinearGradientBrush linear = brush as LinearGradientBrush;
        if (linear != null)
        {
            // The blend is a copy, so it is written back after its alphas are scaled for the
            // change to take effect.
            ColorBlend blend = linear.InterpolationColors;
            for (int i = 0; i < blend.Colors.Length; i++)
            {
                blend.Colors[i] = Color.FromArgb((int)(blend.Colors[i].A * opacity), blend.Colors[i]);
            }
            linear.InterpolationColors = blend;
        }
        // Brushes other than solid and linear-gradient brushes are returned with their opacity
        // unchanged.
        return brush;
    }
    #endregion
}
