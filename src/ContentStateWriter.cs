using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

/// <summary>
/// Maintains the graphics state while a page content stream is written.
/// </summary>
internal sealed class ContentStateWriter
{
    // Whether a translucent color was written.
    bool isTransparencyUsed;

    // Document context that provides page resources.
    private readonly DocumentContext3 context;

    // Current graphics state.
    GraphicsState graphicsState;

    // Saved graphics states.
    private readonly Stack<GraphicsState> graphicsStateStack = new Stack<GraphicsState>();

    internal ContentStateWriter(DocumentContext3 context)
    {
        this.context = context;
    }

    /// <summary>
    /// Starts with a new graphics state.
    /// </summary>
    internal void ResetState()
    {
        graphicsState = new GraphicsState();
    }

    /// <summary>
    /// Writes the save operator and pushes a copy of the current state.
    /// </summary>
    internal void SaveState(ContentStreamBuilder builder)
    {
        builder.WriteLine(StringTable.Lookup(-823288105));
        graphicsStateStack.Push(graphicsState.Clone());
    }

    /// <summary>
    /// Writes the restore operator and pops the last saved state.
    /// </summary>
    internal void RestoreState(ContentStreamBuilder builder)
    {
        builder.WriteLine(StringTable.Lookup(-823287837));
        graphicsState = graphicsStateStack.Pop();
    }

    /// <summary>
    /// Applies a transform, splitting a large translation into several steps.
    /// </summary>
    internal void ApplyTransform(AffineMatrix2 transform, ContentStreamBuilder builder)
    {
        // A null transform gives zero steps, so it falls through to the single write below.
        int steps = transform != null ? NumberFormatter.GetTranslationSteps(transform.GetOffsetX(), transform.GetOffsetY()) : 0;
        // The offset is split into equal translations written one after another, then the linear
        // part with zero offset; together they concatenate to the same matrix. For example an
        // offset of (3000, 0) in 3 steps writes three translations of 1000.
        if (steps > 1)
        {
            AffineMatrix2 step = new AffineMatrix2();
            step.Translate(transform.GetOffsetX() / steps, transform.GetOffsetY() / steps);
            for (int i = 0; i < steps; i++)
            {
                WriteTransform(step, builder);
            }
            AffineMatrix2 linearPart = new AffineMatrix2(transform.GetM11(), transform.GetM12(), transform.GetM21(), transform.GetM22(), 0f, 0f);
            WriteTransform(linearPart, builder);
            return;
        }
        WriteTransform(transform, builder);
    }

    /// <summary>
    /// Writes the transform and concatenates it with the current one.
    /// </summary>
    private void WriteTransform(AffineMatrix2 transform, ContentStreamBuilder builder)
    {
        builder.WriteMatrix(transform, StringTable.Lookup(-823310495));
        // Prepend keeps the tracked matrix in step with the operator just written, so
        // TransformPoint and TransformRectangle see what the content stream sees.
        graphicsState.GetTransform().MultiplyWithOrder(transform, MatrixOrder.Prepend);
    }

    /// <summary>
    /// Sets the paint color space for stroking or filling.
    /// </summary>
    internal void SetPaintColor(PaintColor paint, bool isStroking, ContentStreamBuilder builder)
    {
        // Paints are compared by reference, so an equal but distinct paint object is written
        // again.
        if (isStroking)
        {
            if (ReferenceEquals(paint, graphicsState.GetStrokePaint()))
            {
                return;
            }
            graphicsState.SetStrokePaint(paint);
        }
        else
        {
            if (ReferenceEquals(paint, graphicsState.GetFillPaint()))
            {
                return;
            }
            graphicsState.SetFillPaint(paint);
        }
        // The state is updated before the operator is written; both branches fall through to this
        // single write.
        builder.WriteLineFormat(StringTable.Lookup(-823310568), paint.GetName(), isStroking ? StringTable.Lookup(-823310583) : StringTable.Lookup(-823301740));
    }

    /// <summary>
    /// Sets the stroking or filling color, writing a state entry for its alpha when needed.
    /// </summary>
    internal void SetColorWithAlpha(Color2 color, bool isStroking, ContentStreamBuilder builder)
    {
        if (isStroking)
        {
            // The shortcut applies only when the default paint is already active; after a pattern
            // paint the same color is written again to switch back.
            if (ReferenceEquals(graphicsState.GetStrokePaint(), PaintColor.GetDefault()) && color == graphicsState.GetStrokeColor())
            {
                return;
            }
            graphicsState.SetStrokePaint(PaintColor.GetDefault());
            graphicsState.SetStrokeColor(color);
        }
        else
        {
            if (ReferenceEquals(graphicsState.GetFillPaint(), PaintColor.GetDefault()) && color == graphicsState.GetFillColor())
            {
                return;
            }
            graphicsState.SetFillPaint(PaintColor.GetDefault());
            graphicsState.SetFillColor(color);
        }

        // Any alpha below 255 writes a state entry carrying both alphas, so the other one is kept
        // as it was. For example an alpha of 128 gives 128 / 255, about 0.502.
        if (color.GetAlpha() < 255)
        {
            ShadingPattern stateEntry = context.GetResources().CreateStateEntry();
            float alpha = color.GetAlpha() / 255f;
            if (isStroking)
            {
                graphicsState.SetStrokeAlpha(alpha);
            }
            else
            {
                graphicsState.SetFillAlpha(alpha);
            }
            // Both alphas are copied from the tracked state because one entry replaces both values
            // at once.
            stateEntry.SetFillAlpha(graphicsState.GetFillAlpha());
            stateEntry.SetStrokeAlpha(graphicsState.GetStrokeAlpha());
            WriteStateEntry(stateEntry, builder);
            // Only the translucent branch sets this flag; resetting to opaque leaves it as it was.
            isTransparencyUsed = true;
        }
        else if (IsTranslucent())
        {
            ShadingPattern stateEntry = context.GetResources().CreateStateEntry();
            if (isStroking)
            {
                graphicsState.SetStrokeAlpha(1f);
            }
            else
            {
                graphicsState.SetFillAlpha(1f);
            }
            stateEntry.SetFillAlpha(graphicsState.GetFillAlpha());
            stateEntry.SetStrokeAlpha(graphicsState.GetStrokeAlpha());
            WriteStateEntry(stateEntry, builder);
        }
        builder.WriteLineFormat(StringTable.Lookup(-823353218), NumberFormatter.FormatColor(color), isStroking ? StringTable.Lookup(-823310533) : StringTable.Lookup(-823310592));
    }

    /// <summary>
    /// Sets the line width.
    /// </summary>
    internal void SetLineWidth(float width, ContentStreamBuilder builder)
    {
        // Exact float equality is used, so a value that differs only by rounding is written again.
        if (width == graphicsState.GetLineWidth())
        {
            return;
        }
        graphicsState.SetLineWidth(width);
        builder.WriteLineFormat(StringTable.Lookup(-823310542), NumberFormatter.FormatNumber(width));
    }

    /// <summary>
    /// Sets the font and the font size.
    /// </summary>
    internal void SetFontAndSize(StyledFontBase font, float size, ContentStreamBuilder builder)
    {
        // The font is compared by reference and the size by exact equality; both must match to
        // skip the write.
        if (ReferenceEquals(font, graphicsState.GetFont()) && size == graphicsState.GetFontSize())
        {
            return;
        }
        graphicsState.SetFont(font);
        graphicsState.SetFontSize(size);
        builder.WriteLineFormat(StringTable.Lookup(-823310559), font.GetName(), NumberFormatter.FormatNumber(size));
    }

    /// <summary>
    /// Sets the rendering intent.
    /// </summary>
    internal void SetRenderingIntent(int intent, ContentStreamBuilder builder)
    {
        if (intent == graphicsState.GetRenderingIntent())
        {
            return;
        }
        graphicsState.SetRenderingIntent(intent);
        builder.WriteLineFormat(StringTable.Lookup(-823310381), NumberFormatter2.FormatNumber(intent));
    }

    /// <summary>
    /// Sets the character spacing.
    /// </summary>
    internal void SetCharacterSpacing(float spacing, ContentStreamBuilder builder)
    {
        if (spacing == graphicsState.GetCharacterSpacing())
        {
            return;
        }
        graphicsState.SetCharacterSpacing(spacing);
        builder.WriteLineFormat(StringTable.Lookup(-823310394), NumberFormatter.FormatNumber(spacing));
    }

    /// <summary>
    /// Sets the word spacing.
    /// </summary>
    internal void SetWordSpacing(float spacing, ContentStreamBuilder builder)
    {
        if (spacing == graphicsState.GetWordSpacing())
        {
            return;
        }
        graphicsState.SetWordSpacing(spacing);
        builder.WriteLineFormat(StringTable.Lookup(-823310347), NumberFormatter.FormatNumber(spacing));
    }

    /// <summary>
    /// Sets the text rendering mode.
    /// </summary>
    internal void SetTextRenderingMode(int mode, ContentStreamBuilder builder)
    {
        if (mode == graphicsState.GetTextRenderingMode())
        {
            return;
        }
        graphicsState.SetTextRenderingMode(mode);
        builder.WriteLineFormat(StringTable.Lookup(-823310359), NumberFormatter2.FormatNumber(mode));
    }

    /// <summary>
    /// Sets the line cap style.
    /// </summary>
    internal void SetLineCapStyle(int style, ContentStreamBuilder builder)
    {
        if (style == graphicsState.GetLineCapStyle())
        {
            return;
        }
        graphicsState.SetLineCapStyle(style);
        builder.WriteLineFormat(StringTable.Lookup(-823310435), NumberFormatter2.FormatNumber(style));
    }

    /// <summary>
    /// Sets the line join style: 0 miter, 1 round, 2 bevel.
    /// </summary>
    internal void SetLineJoinStyle(int style, ContentStreamBuilder builder)
    {
        if (style == graphicsState.GetLineJoinStyle())
        {
            return;
        }
        graphicsState.SetLineJoinStyle(style);
        builder.WriteLine(NumberFormatter.FormatNumber(style) + " j");
    }

    /// <summary>
    /// Sets the miter limit.
    /// </summary>
    internal void SetMiterLimit(float limit, ContentStreamBuilder builder)
    {
        if (limit == graphicsState.GetMiterLimit())
        {
            return;
        }
        graphicsState.SetMiterLimit(limit);
        builder.WriteLine(NumberFormatter.FormatNumber(limit) + " M");
    }

    /// <summary>
    /// Sets the horizontal scaling.
    /// </summary>
    internal void SetHorizontalScale(float scale, ContentStreamBuilder builder)
    {
        if (scale == graphicsState.GetHorizontalScale())
        {
            return;
        }
        graphicsState.SetHorizontalScale(scale);
        builder.WriteLineFormat(StringTable.Lookup(-823310447), NumberFormatter.FormatNumber(scale));
    }

    /// <summary>
    /// Writes a reference to the graphics state entry.
    /// </summary>
    private static void WriteStateEntry(ShadingPattern stateEntry, ContentStreamBuilder builder)
    {
        builder.WriteLineFormat(StringTable.Lookup(-823310459), stateEntry.GetName());
    }

    /// <summary>
    /// Transforms a rectangle with the current transform.
    /// </summary>
    internal RectangleF TransformRectangle(RectangleF rect)
    {
        // Only two opposite corners are transformed, so the result is exact only when the
        // transform has no rotation or skew.
        PointF[] points = new PointF[2];
        points[0] = new PointF(rect.Left, rect.Top);
        points[1] = new PointF(rect.Right, rect.Bottom);
        graphicsState.GetTransform().TransformPointArray(points);
        // Min and Abs normalise the rectangle when the transform flips an axis, so the width and
        // height are never negative.
        return new RectangleF(Math.Min(points[0].X, points[1].X), Math.Min(points[0].Y, points[1].Y), Math.Abs(points[0].X - points[1].X), Math.Abs(points[0].Y - points[1].Y));
    }

    /// <summary>
    /// Transforms a point with the current transform.
    /// </summary>
    internal PointF TransformPoint(PointF point)
    {
        PointF[] points = new PointF[1];
        points[0] = point;
        graphicsState.GetTransform().TransformPointArray(points);
        return points[0];
    }

    internal GraphicsState GetCurrentState()
    {
        return graphicsState;
    }

    internal bool HasTransparency()
    {
        return isTransparencyUsed;
    }

    /// <summary>
    /// Determines whether the current state has an alpha below one.
    /// </summary>
    internal bool IsTranslucent()
    {
        // This is true while either alpha is below one, which is what triggers the reset branch in
        // SetColorWithAlpha.
        return graphicsState.GetStrokeAlpha() < 1f || graphicsState.GetFillAlpha() < 1f;
    }
}
