/*
 * A serializable content node that holds a text string and a movable anchor point; rendering
 * passes the node to the visitor's Enter.
 */
using System;
using System.Drawing;

/// <summary>
/// A text marker anchored at a point.
/// </summary>
[Serializable]
internal sealed class LineElement : ContentNode
{
    private PointF location;
    /// <summary>
    /// The text is fixed at construction, while SetLocation can replace the location.
    /// </summary>
    private readonly string text;

    public LineElement(PointF location, string text)
    {
        this.location = location;
        this.text = text;
    }

    public override void Render(ElementVisitor visitor)
    {
        visitor.Enter(this);
    }

    public PointF GetLocation()
    {
        return location;
    }

    public void SetLocation(PointF value)
    {
        location = value;
    }

    public string GetText()
    {
        return text;
    }
}
