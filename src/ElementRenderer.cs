/*
 * Draws a text block from its glyph outline. It records the outline as a path, fills it with the
 * start node's brush and strokes it with the end node's pen. For bold text it creates a pen or
 * widens the existing one.
 */
using System.Drawing;

internal sealed class ElementRenderer : RenderVisitorBase
{
    public override void Render(TextBlock2 textBlock)
    {
        // Tiny text returns before the first SaveItemState call, so the SaveItemState and
        // RestoreItemState pair around drawing stays balanced.
        if (textBlock.GetContainer().GetSize() < 0.1f)
        {
            return;
        }
        this.SaveItemState((IVisitable)textBlock);
        Brush brush = this.HasInk(textBlock.GetStartNode()) ? BrushCloner.CreateBrush(textBlock.GetStartNode(), true) : null;
        Pen pen = textBlock.GetEndNode() != null && this.HasInk(textBlock.GetEndNode().GetBrush()) ? PenFactory.CreatePen(textBlock.GetEndNode()) : null;
        // For bold text with only a brush, a pen is made from that brush, 0.4 + 0.01 × size wide,
        // so 12-point text gets 0.52; an existing pen grows by 0.01 × size instead.
        if ((textBlock.GetContainer().GetStyle() & FontStyle.Bold) == FontStyle.Bold)
        {
            if (pen == null && brush != null)
            {
                pen = new Pen(brush, 0.4f + 0.01f * textBlock.GetContainer().GetSize());
            }
            else if (pen != null)
            {
                pen.Width += 0.01f * textBlock.GetContainer().GetSize();
            }
        }
        GlyphPath outline = textBlock.BuildOutline(true);
        using (PathRecorder recorder = new PathRecorder())
        {
            outline.Render(recorder);
            // The fill is drawn before the stroke, so the stroke lies on top of the fill's edge.
            if (brush != null)
            {
                this.FillPath(brush, recorder.GetPath());
            }
            if (pen != null)
            {
                this.StrokePath(pen, recorder.GetPath());
            }
        }
        this.RestoreItemState((IVisitable)textBlock);
    }
}
