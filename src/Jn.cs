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
