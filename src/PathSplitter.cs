/*
 * Splits a container shape so that its first part fits a given height. Children move from the
 * front of the source into a clone while the clone stays under the limit. The first child that
 * does not fit is split by its own adapter: the first piece joins the clone, and the second
 * replaces the child at the front of the source. The result is [clone, source] if anything moved,
 * or [source] alone otherwise.
 */
using System.Collections.Generic;
using System.Drawing;

internal sealed class PathSplitter : ShapeBuilder
{
    public PathSplitter(TileSplitter splitter) : base(splitter)
    {
    }

    public override ImageElementBase[] Tessellate(float available, ImageElementBase shape)
    {
        List<ImageElementBase> parts = new List<ImageElementBase>();
        Decorator source = (Decorator)shape;
        bool moved = false;
        Decorator head = (Decorator)source.Clone();
        // If the clone is already at or above the available height, nothing moves and only the
        // source is returned.
        if (head.GetHeight() < available)
        {
            while (source.GetChildCount() > 0)
            {
                ImageElementBase child = source.GetChild(0);
                PointF location = child.GetLocation();
                head.AddChild(child);
                if (head.GetHeight() >= available)
                {
                    // The child that overflowed is taken back out of the clone, and the location
                    // read before AddChild is restored.
                    head.RemoveChild(head.GetChildCount() - 1);
                    child.SetLocation(location);
                    float remaining = available - head.GetHeight();
                    // For example, available 100 with the clone at 80 leaves 20 for the child's
                    // own split. A child is not split when nothing is left over.
                    if (remaining <= 0f)
                    {
                        break;
                    }
                    ImageElementBase[] pieces = context.CreateAdapter(child).Tessellate(remaining, child);
                    // A single piece means the child could not be split, so it stays at the front
                    // of the source.
                    if (pieces.Length == 1)
                    {
                        break;
                    }
                    head.AddChild(pieces[0]);
                    source.RemoveChild(0);
                    source.InsertChild(0, pieces[1]);
                    moved = true;
                    break;
                }
                source.RemoveChild(0);
                moved = true;
            }
        }
        if (moved)
        {
            parts.Add(head);
        }
        parts.Add(source);
        return parts.ToArray();
    }
}
