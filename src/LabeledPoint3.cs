using System;
using System.Drawing;

[Serializable]
internal sealed class LabeledPoint3 : CheckBoxData
{
    public LabeledPoint3(PointF startPoint, String text, float fontHeight)
        : base(startPoint, text, fontHeight)
    {
    }

    public LabeledPoint3()
        : base()
    {
    }

    /// <summary>
    /// Accepts a visitor.
    /// </summary>
    /// <param name="visitor">Visitor which handles this item.</param>
    public override void Accept(ElementVisitor visitor)
    {
        // Only Enter is called, so visitors get no matching exit call for this item.
        visitor.Enter(this);
    }
}
