using System;
using System.Drawing;

/// <summary>
/// A push button widget: its rectangle and optional content drawn inside it.
/// </summary>
[Serializable]
internal sealed class PushButtonData : ContentNode
{
    private readonly RectangleF rectangle;
    private readonly ContentNode content;

    public PushButtonData(RectangleF rectangle, ContentNode content)
    {
        this.rectangle = rectangle;
        this.content = content;
    }

    public override void Render(ElementVisitor visitor)
    {
        visitor.Enter(this);
    }

    public RectangleF GetRectangle()
    {
        return rectangle;
    }

    public bool HasContent()
    {
        return content != null;
    }

    public ContentNode GetContent()
    {
        return content;
    }
}
