using System;
using System.Drawing;

/// <summary>
/// A check box widget: a square box of the given size at a position, its field rectangle and
/// whether it is checked.
/// </summary>
[Serializable]
internal class CheckBoxData : ContentNode
{
    private PointF position;
    private string name;
    private float size;
    private RectangleF rectangle;
    private bool isChecked;

    public CheckBoxData(PointF position, string name, float size)
    {
        this.position = position;
        this.name = name;
        this.size = size;
        rectangle = new RectangleF(position, new SizeF(size, size));
    }

    public CheckBoxData()
    {
    }

    public override void Render(ElementVisitor visitor)
    {
        Accept(visitor);
    }

    public virtual void Accept(ElementVisitor visitor)
    {
        visitor.Enter(this);
    }

    public PointF GetPosition()
    {
        return position;
    }

    public string GetName()
    {
        return name;
    }

    public float GetSize()
    {
        return size;
    }

    public void SetSize(float value)
    {
        size = value;
    }

    public RectangleF GetRectangle()
    {
        return rectangle;
    }

    /// <summary>
    /// Moves the box with the rectangle, so the box stays at the rectangle's corner.
    /// </summary>
    public void SetRectangle(RectangleF value)
    {
        rectangle = value;
        position = value.Location;
    }

    public bool IsChecked()
    {
        return isChecked;
    }
}
