using System;
using System.Collections;
using System.Xml;

namespace Aspose.Xps.XpsModel
{
    /// <summary>
    /// The geometry of a path or clip: figures combined under a fill rule, optionally transformed.
    /// </summary>
    public sealed class XpsPathGeometry : XpsElement, ITransformable
    {
        private readonly XpsList<XpsPathFigure> pathFigures;

        /// <summary>
        /// A list passed in is shared, not copied. Passing null gives an empty list.
        /// </summary>
        internal XpsPathGeometry(DocumentContext2 context, XpsList<XpsPathFigure> pathFigures) : base(context)
        {
            this.pathFigures = pathFigures ?? new XpsList<XpsPathFigure>();
        }

        /// <summary>
        /// Reads the geometry from its markup: the figures of the abbreviated attribute, then the
        /// figure elements.
        /// </summary>
        internal XpsPathGeometry(XmlElement element, DocumentContext2 context) : this(context, null)
        {
            ParseXml(element);
        }

        /// <summary>
        /// The geometry of an abbreviated geometry string.
        /// </summary>
        internal static XpsPathGeometry FromAbbreviatedSyntax(DocumentContext2 context, string abbreviatedGeometry)
        {
            XpsPathGeometry geometry = new XpsPathGeometry(context, null);
            // Only this factory takes the fill rule from the parser's result.
            geometry.FillRule = new AbbreviatedGeometryParser(context, abbreviatedGeometry).Parse(geometry.pathFigures);
            return geometry;
        }

        public XpsFillRule FillRule { get; set; }

        public XpsMatrix Transform { get; set; }

        public XpsList<XpsPathFigure> PathFigures
        {
            get { return pathFigures; }
        }

        internal override IList Items
        {
            get { return pathFigures; }
        }

        public XpsPathFigure Add(XpsPathFigure figure)
        {
            pathFigures.Add(figure);
            return figure;
        }

        internal override void ParseXml(XmlElement element)
        {
            base.ParseXml(element);
            string text = element.GetAttribute(StringTable.Lookup(-823224562));
            if (text.Length > 0)
                FillRule = (XpsFillRule)Enum.Parse(typeof(XpsFillRule), text);
            if (element.HasAttribute(StringTable.Lookup(-823304316)))
                Transform = new XpsMatrix(element.GetAttributeNode(StringTable.Lookup(-823304316)), Context);
            text = element.GetAttribute(StringTable.Lookup(-823220912));
            // The parser's fill rule result is discarded here; the fill rule attribute read above
            // decides it. Figures from the attribute are added first, so they come before the
            // figure elements parsed next.
            if (text.Length > 0)
                new AbbreviatedGeometryParser(Context, text).Parse(pathFigures);
            Paint(new ElementParser2(), element);
        }

        internal override XpsElement CreateCopy(bool deep, DocumentContext2 package, XpsElement parent, int parentIndex)
        {
            XpsPathGeometry copy = new XpsPathGeometry(package, null);
            copy.FillRule = FillRule;
            copy.Transform = CopyOf(Transform, package);
            copy.CopyFrom(this, deep);
            return copy;
        }

        internal override void Accept(XpsModelVisitor visitor)
        {
            // Unlike the path and the figure, the return value here is not checked, so figures are
            // always visited.
            visitor.VisitEnterGeometry(this);
            foreach (XpsPathFigure figure in pathFigures)
                figure.Accept(visitor);
            visitor.VisitExitGeometry(this);
        }
    }
}
