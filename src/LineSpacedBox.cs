using System.Collections.Generic;
using System.Drawing;

/// <summary>
/// Lines set one below the other, each taking its height times the line spacing.
/// </summary>
internal sealed class LineSpacedBox : ImageElementBase
{
    private readonly float lineSpacing;
    private readonly List<ImageElementBase> items = new List<ImageElementBase>();

    public LineSpacedBox(float lineSpacing, Insets insets)
    {
        this.lineSpacing = lineSpacing;
        this.Margins = insets;
    }

    public override SizeF Size
    {
        get
        {
            float right = Margins.Left;
            foreach (ImageElementBase item in items)
            {
                right = System.Math.Max(right, item.GetLocation().X + item.cvm().Width);
            }
            return new SizeF(right + Margins.Right, GetContentHeight());
        }
    }

    /// <summary>
    /// The insets and the spaced lines.
    /// </summary>
    public float GetContentHeight()
    {
        return GetLinesBottom(items.Count) + Margins.Bottom;
    }

    /// <summary>
    /// Sets the line below the others.
    /// </summary>
    public void AddItem(ImageElementBase item)
    {
        item.SetLocation(new PointF(Margins.Left, GetLinesBottom(items.Count)));
        items.Add(item);
    }

    /// <summary>
    /// Removes the line at index; the lines after it move up.
    /// </summary>
    public void RemoveItem(int index)
    {
        items.RemoveAt(index);
        for (int i = index; i < items.Count; i++)
        {
            items[i].SetLocation(new PointF(items[i].GetLocation().X, GetLinesBottom(i)));
        }
    }

    public ImageElementBase GetItem(int index)
    {
        return items[index];
    }

    public int GetItemCount()
    {
        return items.Count;
    }

    /// <summary>
    /// A box with the same spacing, insets and location, without lines.
    /// </summary>
    public LineSpacedBox CreateCopy()
    {
        LineSpacedBox copy = new LineSpacedBox(lineSpacing, Margins);
        copy.SetLocation(GetLocation());
        return copy;
    }

    /// <summary>
    /// The lines moved to where the box stands.
    /// </summary>
    public override ContentNode[] Parts()
    {
        AppearanceStream content = new AppearanceStream();
        foreach (ImageElementBase item in items)
        {
            content.AddChildren(item.Parts());
        }
        content.SetTransform(new AffineMatrix2());
        content.GetTransform().Translate(Location.X, Location.Y);
        return new ContentNode[] { content };
    }

    /// <summary>
    /// Where the line at index starts: the top inset and the spaced lines before it.
    /// </summary>
    private float GetLinesBottom(int count)
    {
        float y = Margins.Top;
        for (int i = 0; i < count; i++)
        {
            y += items[i].cvm().Height * lineSpacing;
        }
        return y;
    }
}
