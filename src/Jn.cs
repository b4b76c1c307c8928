using System.Collections.Generic;
using System.Drawing;

/// <summary>
/// Splits a box so that the first part does not exceed the given height.
/// </summary>
internal sealed class SegmentSplitter : ShapeBuilder
{
    public SegmentSplitter(TileSplitter splitter) : base(splitter)
    {
    }

    public override ImageElementBase[] Tessellate(float maxHeight, ImageElementBase element)
    {
        List<ImageElementBase> parts = new List<ImageElementBase>();
        LineSpacedBox source = (LineSpacedBox)element;
        bool moved = false;
        LineSpacedBox first = (LineSpacedBox)source.CreateCopy();
        if (first.GetContentHeight() < maxHeight)
        {
            while (source.GetItemCount() > 0)
            {
                ImageElementBase item = source.GetItem(0);
                PointF location = item.GetLocation();
                first.AddItem(item);
                if (first.GetContentHeight() >= maxHeight)
                {
                    first.RemoveItem(first.GetItemCount() - 1);
                    item.SetLocation(location);
                    break;
                }
                source.RemoveItem(0);
                moved = true;
            }
        }
        if (moved)
        {
            parts.Add(first);
        }
        parts.Add(source);
        return parts.ToArray();
    }
}

/// <summary>
/// Character map subtable of format 14.
/// </summary>
internal sealed class CmapFormat14 : CmapSubtable
{
    protected CmapFormat14(ByteSource source, FontLoadOptions options) : base(source, 14, options)
    {
    }

    public override int GetDefaultGlyph(int code)
    {
        return FontConstants.MissingGlyph;
    }

    public override int GetDefaultOffset()
    {
        return 0;
    }

    public override EnumeratorBase<int> GetCodeRanges()
    {
        return null;
    }

    internal sealed class CmapFormat14Wrapper : CmapSubtable.CmapSubtableBase
    {
        internal CmapFormat14Wrapper(BigEndianWriter data, int offset, FontLoadOptions options)
            : base(data == null ? null : (BigEndianWriter)data.Slice(offset, data.ReadUInt32(offset + 2)), CmapFormat.Format14, options)
        {
        }

        internal CmapFormat14Wrapper(ByteSource data, int offset, FontLoadOptions options)
            : base(data == null ? null : (ByteSource)data.Slice(offset, data.ReadUInt32(offset + 2)), CmapFormat.Format14, options)
        {
        }
    }
}

/// <summary>
/// Curve element defined by its control points.
/// </summary>
internal sealed class QuadPath : ContentNode, IPatchApplier, ISourceProvider
{
    private ControlPointSet quad;
    private Color2 mode = Color2.Empty;

    public QuadPath()
    {
    }

    public QuadPath(Color2 mode)
    {
        this.mode = mode;
    }

    public QuadPath(ControlPointSet quad)
    {
        this.quad = quad;
    }

    public QuadPath(ControlPointSet quad, Color2 mode) : this(quad)
    {
        this.mode = mode;
    }

    public QuadPath(PointF start, PointF control1, PointF control2, PointF end)
    {
        quad = default(ControlPointSet);
        quad.SetStart(start);
        quad.SetControl1(control1);
        quad.SetControl2(control2);
        quad.SetEnd(end);
    }

    public QuadPath(PointF start, PointF control1, PointF control2, PointF end, Color2 mode)
        : this(start, control1, control2, end)
    {
        this.mode = mode;
    }

    public QuadPath(PointF[] points) : this(points[0], points[1], points[2], points[3])
    {
    }

    public QuadPath(PointF[] points, Color2 mode) : this(points[0], points[1], points[2], points[3], mode)
    {
    }

    public QuadPath(PointF start, PointF control, PointF end)
    {
        quad = new ControlPointSet(start, control, end);
    }

    public QuadPath(PointF start, PointF control, PointF end, Color2 mode) : this(start, control, end)
    {
        this.mode = mode;
    }

    public ControlPointSet GetQuad()
    {
        return quad;
    }

    public void SetQuad(ControlPointSet quad)
    {
        this.quad = quad;
    }

    public override void Render(ElementVisitor visitor)
    {
        visitor.Enter(this);
    }

    public void Apply(AffineMatrix2 matrix)
    {
        PointF[] points = new PointF[4];
        points[0] = quad.GetStart();
        points[1] = quad.GetControl1();
        points[2] = quad.GetControl2();
        points[3] = quad.GetEnd();
        matrix.TransformPoints(points);
        quad.SetStart(points[0]);
        quad.SetControl1(points[1]);
        quad.SetControl2(points[2]);
        quad.SetEnd(points[3]);
    }

    public ContentNode GetSource()
    {
        ControlPointSet copy = default(ControlPointSet);
        copy.SetStart(new PointF(quad.GetStart().X, quad.GetStart().Y));
        copy.SetEnd(new PointF(quad.GetEnd().X, quad.GetEnd().Y));
        copy.SetControl1(new PointF(quad.GetControl1().X, quad.GetControl1().Y));
        copy.SetControl2(new PointF(quad.GetControl2().X, quad.GetControl2().Y));
        return new QuadPath(copy, mode) { quad = copy };
    }

    public Color2 GetMode()
    {
        return mode;
    }

    public void SetMode(Color2 mode)
    {
        this.mode = mode;
    }
}

/// <summary>
/// Rotates the hue of a color by half a turn.
/// </summary>
internal sealed class AngleAdjuster : Adjuster
{
    public override Color2 AdjustAngle(Color2 color)
    {
        AngleCalculator2 calculator = new AngleCalculator2(color);
        double hue = calculator.GetHue() + 0.5;
        if (hue > 1d)
        {
            hue--;
        }
        calculator.SetHue(hue);
        return calculator.ToColor();
    }

    public override ColorAdjuster Duplicate()
    {
        return new AngleAdjuster();
    }
}

/// <summary>
/// Parses a number, falling back to measuring the text.
/// </summary>
internal sealed class NumericParser
{
    public static double ReadNumber(string text, IMeasurer measurer)
    {
        double value = NumberFormatter2.Parse(text);
        if (!double.IsNaN(value))
        {
            return value;
        }
        return measurer.Measure(text);
    }
}
