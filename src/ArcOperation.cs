/*
 * Keeps what a renderer needs to draw a combo box. Only the rectangle can be replaced after
 * construction, and GetSize is derived from it. The items list is handed out as the same instance
 * the constructor received, so edits made on either side are shared.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

/// <summary>
/// A combo box widget: its rectangle, font, items and the selected index (-1 for none).
/// </summary>
[Serializable]
internal sealed class ArcOperation : ContentNode
{
    private RectangleF rectangle;
    private readonly FontInfo font;
    private readonly List<string> items;
    private readonly int selectedIndex;

    public ArcOperation(RectangleF rectangle, FontInfo font, List<string> items, int selectedIndex)
    {
        this.rectangle = rectangle;
        this.font = font;
        this.items = items;
        this.selectedIndex = selectedIndex;
    }

    /// <summary>
    /// Only Enter is called, with no matching Leave, so the visitor sees this node as a leaf.
    /// </summary>
    public override void Render(ElementVisitor visitor)
    {
        visitor.Enter(this);
    }

    public RectangleF GetRectangle()
    {
        return rectangle;
    }

    public void SetRectangle(RectangleF value)
    {
        rectangle = value;
    }

    public SizeF GetSize()
    {
        return rectangle.Size;
    }

    public FontInfo GetFont()
    {
        return font;
    }

    public List<string> GetItems()
    {
        return items;
    }

    public int GetSelectedIndex()
    {
        return selectedIndex;
    }
}
