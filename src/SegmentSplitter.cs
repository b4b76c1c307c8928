/*
 * Cuts a LineSpacedBox at a height: items move from the front of the source into a copy while the
 * copy's content height stays below maxHeight, and the rest stay in the source. The copy and then
 * the source are returned, or only the source when no item moved.
 */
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
                // An item that brings the copy to maxHeight or more is taken back out and its
                // location restored, and it remains first in the source.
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
