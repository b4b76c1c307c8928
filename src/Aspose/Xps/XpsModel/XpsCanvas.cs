using System.Collections;
using System.Collections.Generic;
using System.Xml;

namespace Aspose.Xps.XpsModel
{
    /// <summary>
    /// A group of canvases, paths and glyphs that share the group's clip, transform and opacity.
    /// </summary>
    public sealed class XpsCanvas : XpsContentElement
    {
        private readonly List<XpsElement> children = new List<XpsElement>();

        internal XpsCanvas(DocumentContext2 context) : base(context)
        {
        }

        /// <summary>
        /// Reads the canvas from its markup and appends it to the parent; the children follow.
        /// </summary>
        internal XpsCanvas(XmlElement element, XpsElement parent) : base(parent.Context)
        {
            ParseXml(element);
            parent.Append(this);
        }

        internal override IList Items
        {
            get { return children; }
        }

        internal override XpsElement CreateCopy(bool deep, DocumentContext2 package, XpsElement parent, int parentIndex)
        {
            XpsCanvas copy = new XpsCanvas(package);
            CopyContentTo(copy, package, deep);
            return copy;
        }

        internal override void Accept(XpsModelVisitor visitor)
        {
            visitor.VisitEnterCanvas(this);
            AcceptProperties(visitor);
            foreach (XpsElement child in children)
                child.Accept(visitor);
            visitor.VisitExitCanvas(this);
        }
    }
}
