/*
 * Wraps one XPS element as inline content, either taking a given element directly or parsing one
 * from XML through a scratch canvas; copies start a fresh wrapper in the target context and copy
 * this one's state into it.
 */
using System.Xml;
using Aspose.Xps.XpsModel;

sealed class CanvasElement : XpsElement
{
    internal CanvasElement(XpsElement element, DocumentContext2 context)
        : this(context)
    {
        SetContent(element);
    }

    internal CanvasElement(DocumentContext2 context)
        : base(context)
    {
        Kind = ElementKind.Inline;
    }

    internal CanvasElement(XmlElement element, DocumentContext2 context)
        : base(context)
    {
        Kind = ElementKind.Inline;
        ParseXml(element);
    }

    internal override void ParseXml(XmlElement element)
    {
        XpsCanvas canvas = new XpsCanvas(Context);
        // Only the first child node is parsed, and the first item it yields on the scratch canvas
        // becomes this element's content.
        new ElementParser2().BuildElement(canvas, element.FirstChild);
        SetContent(canvas[0]);
    }

    internal override void Finish(bool a = true)
    {
        base.Finish(a);
    }

    internal override XpsElement CreateCopy(bool deep, DocumentContext2 context, XpsElement parent, int index)
    {
        CanvasElement copy = new CanvasElement(context);
        copy.CopyFrom(this, true);
        return copy;
    }
}
