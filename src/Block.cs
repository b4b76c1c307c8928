using System.Collections.Generic;
using System.Drawing;

/// <summary>
/// A box of a given height with insets around its content. Its children are stacked from the top
/// inset down, in the box's own coordinates; the box draws its fill and border, then its children
/// moved to where the box stands.
/// </summary>
internal abstract class Block : ImageElementBase
{
    protected float height;
    protected DocumentContext context;
    private readonly List<ImageElementBase> children = new List<ImageElementBase>();
    private BlockStyle style;

    protected Block(float height, Insets insets, DocumentContext context)
    {
        this.height = height;
        this.Margins = insets;
        this.context = context;
    }

    /// <summary>
    /// A box of the same kind, size and insets, without children.
    /// </summary>
    public abstract Block Clone();

    /// <summary>
    /// The width of the content with the insets.
    /// </summary>
    public override SizeF Size
    {
        get { return new SizeF(GetContentRight() + Margins.Right, height); }
    }

    public Insets GetInsets()
    {
        return Margins;
    }

    /// <summary>
    /// The fill and border the box is drawn with, or null.
    /// </summary>
    public BlockStyle GetStyle()
    {
        return style;
    }

    public void SetStyle(BlockStyle value)
    {
        style = value;
    }

    /// <summary>
    /// The height taken: the insets and the children stacked.
    /// </summary>
    public float GetContentHeight()
    {
        return GetNextY() + Margins.Bottom;
    }

    /// <summary>
    /// Adds the child below the children already there.
    /// </summary>
    public void AddChild(ImageElementBase child)
    {
        child.SetLocation(new PointF(Margins.Left, GetNextY()));
        children.Add(child);
    }

    /// <summary>
    /// Inserts the child at index; the children from there on are stacked again.
    /// </summary>
    public void InsertChild(int index, ImageElementBase child)
    {
        children.Insert(index, child);
        Restack(index);
    }

    /// <summary>
    /// Removes the child at index; the children after it move up.
    /// </summary>
    public void RemoveChild(int index)
    {
        children.RemoveAt(index);
        Restack(index);
    }

    public ImageElementBase GetChild(int index)
    {
        return children[index];
    }

    public int GetChildCount()
    {
        return children.Count;
    }

    /// <summary>
    /// Adds a child that was already given its place.
    /// </summary>
    protected void AddPlacedChild(ImageElementBase child)
    {
        children.Add(child);
    }

    /// <summary>
    /// Where the next child goes: below the lowest child, or at the top inset.
    /// </summary>
    protected float GetNextY()
    {
        float y = Margins.Top;
        foreach (ImageElementBase child in children)
        {
            y = System.Math.Max(y, child.GetLocation().Y + child.cvm().Height);
        }
        return y;
    }

    /// <summary>
    /// Fill and border in the parent's coordinates, then the children moved by the box's location.
    /// </summary>
    public override ContentNode[] Parts()
    {
        ShapeFactory3 shapes = new ShapeFactory3(context);
        List<ContentNode> parts = new List<ContentNode>();
        parts.AddRange(shapes.GetOutlineShapes(this));
        AppearanceStream content = new AppearanceStream();
        foreach (ImageElementBase child in children)
        {
            content.AddChildren(child.Parts());
        }
        content.SetTransform(new AffineMatrix2());
        content.GetTransform().Translate(Location.X, Location.Y);
        parts.Add(content);
        parts.AddRange(shapes.GetSubShapes(this));
        return parts.ToArray();
    }

    private float GetContentRight()
    {
        float right = Margins.Left;
        foreach (ImageElementBase child in children)
        {
            right = System.Math.Max(right, child.GetLocation().X + child.cvm().Width);
        }
        return right;
    }

    private void Restack(int from)
    {
        float y = from == 0 ? Margins.Top : children[from - 1].GetLocation().Y + children[from - 1].cvm().Height;
        for (int i = from; i < children.Count; i++)
        {
            children[i].SetLocation(new PointF(children[i].GetLocation().X, y));
            y += children[i].cvm().Height;
        }
    }
}
