/*
 * Models one fixed page: its size, language and name, and the ordered list of top-level elements
 * drawn on it. The page keeps its elements in its own list and exposes it through Items, so the
 * base class's Append, Insert, Remove, indexing and enumeration all act on that list. Parse reads
 * the page attributes and then builds the elements through Paint with a markup parser. Rebind
 * walks elements and brushes to register fonts, images and ICC profiles with the page's context.
 * The factory methods only create elements, colours and resources for a given context; the caller
 * adds them to the page separately.
 */
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Xml;

namespace Aspose.Xps.XpsModel
{
    /// <summary>
    /// A fixed page: its size, language and name, the canvases, paths and glyphs drawn on it, and
    /// the factories that make model elements bound to a document context.
    /// </summary>
    public sealed class XpsPage : XpsElement
    {
        /// <summary>
        /// Page part that holds the page; copies made by CreateCopy have none, so it is null for
        /// them.
        /// </summary>
        private readonly PageDocument owner;
        /// <summary>
        /// Because Items returns this list, the base's SetContent and CopyFrom also work on it
        /// instead of creating a list of their own.
        /// </summary>
        private readonly List<XpsElement> children = new List<XpsElement>();

        internal XpsPage(PageDocument owner, DocumentContext2 context, float width, float height, string xmlLang) : base(context)
        {
            this.owner = owner;
            Width = width;
            Height = height;
            XmlLang = xmlLang;
        }

        /// <summary>
        /// A copy of the source page, with copies of its elements, bound to the context given.
        /// </summary>
        internal XpsPage(PageDocument owner, DocumentContext2 context, XpsPage source)
            : this(owner, context, source.Width, source.Height, source.XmlLang)
        {
            // The chained constructor has already set Context, which CopyFrom needs because deep
            // copies are bound to it. CopyFrom also takes over the source's kind and resource key.
            Name = source.Name;
            CopyFrom(source, true);
        }

        /// <summary>
        /// An empty page whose content comes later from <see cref="Parse"/>.
        /// </summary>
        internal XpsPage(PageDocument owner, DocumentContext2 context) : base(context)
        {
            // Width and Height stay 0 and XmlLang null until Parse fills them.
            this.owner = owner;
        }

        public float Width { get; set; }

        public float Height { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Language of the page's text.
        /// </summary>
        public string XmlLang { get; set; }

        internal override IList Items
        {
            get { return children; }
        }

        /// <summary>
        /// The page part that holds this page.
        /// </summary>
        internal PageDocument GetData()
        {
            return owner;
        }

        /// <summary>
        /// Reads the page's attributes and builds its elements from the page markup.
        /// </summary>
        internal void Parse(XmlElement element)
        {
            // The base reads the resource key first. Width and height are required, since
            // float.Parse throws on the empty string GetAttribute returns for a missing attribute.
            ParseXml(element);
            Width = float.Parse(element.GetAttribute(StringTable.Lookup(-823221187)), CultureInfo.InvariantCulture);
            Height = float.Parse(element.GetAttribute(StringTable.Lookup(-823221199)), CultureInfo.InvariantCulture);
            // A missing language attribute gives an empty string, not null.
            XmlLang = element.GetAttribute(StringTable.Lookup(-823220433));
            string name = element.GetAttribute(StringTable.Lookup(-823221411));
            // A missing or empty name leaves any earlier Name in place.
            if (name.Length > 0)
                Name = name;
            // Clearing first keeps a second Parse from adding to the old elements. Paint then
            // builds each child node through the parser and ends with Finish(true), which gives
            // every child that has no context this page's context.
            children.Clear();
            Paint(new ElementParser2(), element);
        }

        /// <summary>
        /// Removes the elements from the page; with deep set, the canvases are emptied too.
        /// </summary>
        internal void Clear(bool deep)
        {
            // Only canvases lying directly on the page are emptied; canvases nested inside them
            // keep their lists but leave the page together with their parent.
            if (deep)
            {
                foreach (XpsElement child in children)
                {
                    if (child is XpsCanvas)
                        ((XpsCanvas)child).Items.Clear();
                }
            }
            children.Clear();
        }

        /// <summary>
        /// Registers the file resources the elements use (fonts, images, ICC profiles) with the
        /// page's context, as a page copied from another document needs; with deep set, inside
        /// canvases and visual brushes too.
        /// </summary>
        internal void Rebind(bool deep)
        {
            // The top-level elements are always visited; deep only decides whether canvas contents
            // and visual-brush visuals are walked too.
            foreach (XpsElement child in children)
                RebindElement(child, deep);
        }

        private void RebindElement(XpsElement element, bool deep)
        {
            // Null is ignored, so optional elements can be passed without a check.
            if (element == null)
                return;
            // The context is replaced even when one is already set, moving the element to the
            // page's context.
            element.Context = Context;
            XpsContentElement content = element as XpsContentElement;
            // Every content element's opacity mask is handled before the brushes specific to its
            // type.
            if (content != null)
                RebindBrush(content.OpacityMask, deep);
            if (element is XpsPath)
            {
                RebindBrush(((XpsPath)element).Fill, deep);
                RebindBrush(((XpsPath)element).Stroke, deep);
            }
            else if (element is XpsGlyphs)
            {
                XpsGlyphs glyphs = (XpsGlyphs)element;
                RebindBrush(glyphs.Fill, deep);
                // Glyphs without a font register nothing beyond their brushes.
                if (glyphs.Font != null)
                    XpsFileResource.ResolveCached(Context, glyphs.Font);
            }
            else if (element is XpsCanvas && deep)
            {
                foreach (XpsElement child in element)
                    RebindElement(child, true);
            }
        }

        /// <summary>
        /// Brushes of types not matched below only get the new context.
        /// </summary>
        private void RebindBrush(XpsBrush brush, bool deep)
        {
            if (brush == null)
                return;
            brush.Context = Context;
            // An image brush without an image only gets the context.
            if (brush is XpsImageBrush && ((XpsImageBrush)brush).Image != null)
                XpsFileResource.ResolveCached(Context, ((XpsImageBrush)brush).Image);
            else if (brush is XpsSolidColorBrush)
                RebindColor(((XpsSolidColorBrush)brush).Color);
            else if (brush is XpsGradientBrush)
            {
                // A gradient refers to files only through its stop colours, so each stop's colour
                // is checked.
                foreach (XpsGradientStop stop in ((XpsGradientBrush)brush).GradientStops)
                    RebindColor(stop.Color);
            }
            else if (brush is XpsVisualBrush && deep)
                RebindElement(((XpsVisualBrush)brush).Visual, true);
        }

        private void RebindColor(XpsColor color)
        {
            // Other colour kinds are skipped; only an ICC-based colour refers to a profile
            // resource.
            if (color is XpsIccBasedColor)
                XpsFileResource.ResolveCached(Context, ((XpsIccBasedColor)color).IccProfile);
        }

        internal override XpsElement CreateCopy(bool deep, DocumentContext2 package, XpsElement parent, int parentIndex)
        {
            // The copy has no owning page part, and parent and index are not used. With deep
            // unset, the copy holds the same child instances as this page.
            XpsPage copy = new XpsPage(null, package, Width, Height, XmlLang);
            copy.Name = Name;
            copy.CopyFrom(this, deep);
            return copy;
        }

        internal override void Accept(XpsModelVisitor visitor)
        {
            // A false answer skips the whole page: neither its children nor VisitExitPage are
            // visited.
            if (!visitor.VisitEnterPage(this))
                return;
            // Children are visited in list order, and each one's Accept decides how far the visit
            // goes inside it.
            foreach (XpsElement child in children)
                child.Accept(visitor);
            visitor.VisitExitPage(this);
        }

        #region Children

        /// <summary>
        /// Adds a canvas, path or glyphs to the end of the page.
        /// </summary>
        internal XpsElement AddElement(XpsElement element)
        {
            // Nothing here checks the element's type: any XpsElement is added, and its context is
            // left unchanged.
            return Append(element);
        }

        /// <summary>
        /// Inserts a canvas, path or glyphs before the element at the 0-based index.
        /// </summary>
        internal XpsElement AddElement(int index, XpsElement element)
        {
            // An index equal to Count appends; a negative or larger index makes the list throw
            // ArgumentOutOfRangeException.
            return Insert(index, element);
        }

        /// <summary>
        /// Removes the element; null when the page does not hold it.
        /// </summary>
        internal XpsElement RemoveElement(XpsElement element)
        {
            // If the same element was added twice, only its first occurrence is removed.
            return Remove(element);
        }

        internal XpsElement RemoveElement(int index)
        {
            // An index out of range throws ArgumentOutOfRangeException from the indexer before
            // anything is removed.
            return RemoveAt(index);
        }

        #endregion

        #region Factories

        /// <summary>
        /// Each factory returns a new object for the context passed, which need not be this page's
        /// context. Nothing is added to the page; the caller places the result with AddElement or
        /// in another container.
        /// </summary>
        internal XpsCanvas AddElement(DocumentContext2 context)
        {
            return new XpsCanvas(context);
        }

        internal XpsPath AddElement(DocumentContext2 context, XpsPathGeometry data)
        {
            return new XpsPath(context, data);
        }

        internal XpsGlyphs AddElement(DocumentContext2 context, string fontFamily, float fontRenderingEmSize, FontStyle fontStyle,
            float originX, float originY, string unicodeString)
        {
            // The font is first created from the system family and style, then passed to the
            // glyphs factory below.
            return AddElement(context, AddElement(context, fontFamily, fontStyle), fontRenderingEmSize, originX, originY, unicodeString);
        }

        internal XpsGlyphs AddElement(DocumentContext2 context, XpsFont font, float fontRenderingEmSize, float originX, float originY, string unicodeString)
        {
            return new XpsGlyphs(context, font, fontRenderingEmSize, originX, originY, unicodeString);
        }

        internal XpsMatrix AddElement(DocumentContext2 context, float m11, float m12, float m21, float m22, float m31, float m32)
        {
            return new XpsMatrix(context, m11, m12, m21, m22, m31, m32);
        }

        internal XpsPathGeometry CreatePathGeometry(DocumentContext2 context)
        {
            return new XpsPathGeometry(context, null);
        }

        internal XpsPathGeometry AddElement(DocumentContext2 context, XpsList<XpsPathFigure> pathFigures)
        {
            return new XpsPathGeometry(context, pathFigures);
        }

        /// <summary>
        /// A geometry from the abbreviated syntax; malformed text throws ArgumentException.
        /// </summary>
        internal XpsPathGeometry AddElement(DocumentContext2 context, string abbreviatedGeometry)
        {
            return XpsPathGeometry.FromAbbreviatedSyntax(context, abbreviatedGeometry);
        }

        internal XpsPathFigure AddElement(DocumentContext2 context, PointF startPoint, bool isClosed)
        {
            return new XpsPathFigure(context, startPoint, isClosed);
        }

        internal XpsPathFigure AddElement(DocumentContext2 context, PointF startPoint, XpsList<XpsPathSegment> segments, bool isClosed)
        {
            return new XpsPathFigure(context, startPoint, segments, isClosed);
        }

        internal XpsArcSegment AddElement(DocumentContext2 context, PointF point, SizeF size, float rotationAngle, bool isLargeArc,
            XpsSweepDirection sweepDirection, bool isStroked)
        {
            return new XpsArcSegment(context, point, size, rotationAngle, isLargeArc, sweepDirection, isStroked);
        }

        internal XpsPolyLineSegment AddElement(DocumentContext2 context, PointF[] points, bool isStroked)
        {
            return new XpsPolyLineSegment(context, points, isStroked);
        }

        internal XpsPolyBezierSegment AddElementPolyBezier(DocumentContext2 context, PointF[] points, bool isStroked)
        {
            return new XpsPolyBezierSegment(context, points, isStroked);
        }

        internal XpsPolyQuadraticBezierSegment AddElementPolyQuadraticBezier(DocumentContext2 context, PointF[] points, bool isStroked)
        {
            return new XpsPolyQuadraticBezierSegment(context, points, isStroked);
        }

        internal XpsSolidColorBrush AddElement(DocumentContext2 context, XpsColor color)
        {
            return new XpsSolidColorBrush(context, color);
        }

        internal XpsSolidColorBrush AddElement(DocumentContext2 context, Color color)
        {
            // A System.Drawing colour is first turned into an sRGB colour through
            // AddElement(Color).
            return new XpsSolidColorBrush(context, AddElement(color));
        }

        internal XpsGradientStop AddElement(DocumentContext2 context, XpsColor color, float offset)
        {
            return new XpsGradientStop(context, color, offset);
        }

        internal XpsGradientStop AddElement(DocumentContext2 context, Color color, float offset)
        {
            return new XpsGradientStop(context, AddElement(color), offset);
        }

        internal XpsLinearGradientBrush AddElement(DocumentContext2 context, List<XpsGradientStop> gradientStops, PointF startPoint, PointF endPoint)
        {
            return new XpsLinearGradientBrush(context, gradientStops, startPoint, endPoint);
        }

        internal XpsLinearGradientBrush AddElement(DocumentContext2 context, PointF startPoint, PointF endPoint)
        {
            // Null stops make the gradient base create an empty list, which the caller fills
            // through GradientStops.
            return new XpsLinearGradientBrush(context, null, startPoint, endPoint);
        }

        internal XpsRadialGradientBrush AddElement(DocumentContext2 context, List<XpsGradientStop> gradientStops, PointF center,
            PointF gradientOrigin, float radiusX, float radiusY)
        {
            return new XpsRadialGradientBrush(context, gradientStops, center, gradientOrigin, radiusX, radiusY);
        }

        internal XpsRadialGradientBrush AddElement(DocumentContext2 context, PointF center, PointF gradientOrigin, float radiusX, float radiusY)
        {
            return new XpsRadialGradientBrush(context, null, center, gradientOrigin, radiusX, radiusY);
        }

        internal XpsVisualBrush AddElement(DocumentContext2 context, XpsCanvas canvas, RectangleF viewbox, RectangleF viewport)
        {
            return new XpsVisualBrush(context, canvas, viewbox, viewport);
        }

        internal XpsVisualBrush AddElement(DocumentContext2 context, XpsPath path, RectangleF viewbox, RectangleF viewport)
        {
            return new XpsVisualBrush(context, path, viewbox, viewport);
        }

        internal XpsVisualBrush AddElement(DocumentContext2 context, XpsGlyphs glyphs, RectangleF viewbox, RectangleF viewport)
        {
            return new XpsVisualBrush(context, glyphs, viewbox, viewport);
        }

        internal XpsImageBrush AddElement(DocumentContext2 context, XpsImage image, RectangleF viewbox, RectangleF viewport)
        {
            return new XpsImageBrush(context, image, viewbox, viewport);
        }

        internal XpsImageBrush AddElement(DocumentContext2 context, string imagePath, RectangleF viewbox, RectangleF viewport)
        {
            return new XpsImageBrush(context, AddElementImage(context, imagePath), viewbox, viewport);
        }

        internal XpsColor AddElement(Color color)
        {
            return new XpsSrgbColor(color);
        }

        internal XpsColor AddElement(int a, int r, int g, int b)
        {
            return new XpsSrgbColor(a, r, g, b);
        }

        internal XpsColor AddElement(int r, int g, int b)
        {
            // Alpha 255 makes the colour opaque; for example, (10, 20, 30) gives the same colour
            // as (255, 10, 20, 30).
            return new XpsSrgbColor(255, r, g, b);
        }

        internal XpsColor AddElement(float a, float r, float g, float b)
        {
            return new XpsScRgbColor(a, r, g, b);
        }

        internal XpsColor AddElement(float r, float g, float b)
        {
            // Alpha 1f is the opaque value for the float form, so (0.5f, 0.2f, 0.1f) equals (1f,
            // 0.5f, 0.2f, 0.1f).
            return new XpsScRgbColor(1f, r, g, b);
        }

        internal XpsColor AddElement(DocumentContext2 context, string iccProfilePath, params float[] components)
        {
            // The profile is loaded from the path first. The colour constructor clones the
            // components, so later changes to the caller's array do not reach the colour.
            return new XpsIccBasedColor(AddElementIccProfile(context, iccProfilePath), components);
        }

        internal XpsColor AddElement(DocumentContext2 context, XpsIccProfile iccProfile, params float[] components)
        {
            return new XpsIccBasedColor(iccProfile, components);
        }

        internal XpsImage AddElementImage(DocumentContext2 context, string imagePath)
        {
            return XpsImage.CreateFromPath(context, imagePath);
        }

        /// <summary>
        /// An image from a stream; the content type is taken from the image's own signature.
        /// </summary>
        internal XpsImage AddElement(DocumentContext2 context, Stream stream)
        {
            // GetImageExtension rewinds the stream to its start, so the stream is handed on at
            // position 0 whatever the caller's position was.
            return XpsImage.CreateAnXpsImageFromStream(context, stream, GetImageExtension(stream), false);
        }

        /// <summary>
        /// A Windows Media Photo image from a stream.
        /// </summary>
        internal XpsImage AddElementImage(DocumentContext2 context, Stream stream)
        {
            // The extension wdp matches none of the named cases in XpsImage.GetContentType, so the
            // image gets that method's default content type.
            return XpsImage.CreateAnXpsImageFromStream(context, stream, "wdp", false);
        }

        internal XpsIccProfile AddElementIccProfile(DocumentContext2 context, string iccProfilePath)
        {
            return XpsIccProfile.CreateFromPath(context, iccProfilePath);
        }

        internal XpsIccProfile AddElementIccProfile(DocumentContext2 context, Stream stream)
        {
            return XpsIccProfile.CreateFromStream(context, stream, false);
        }

        internal XpsFont AddElement(DocumentContext2 context, string fontFamily, FontStyle fontStyle)
        {
            return XpsFont.CreateFromSystemFont(context, fontFamily, fontStyle);
        }

        internal XpsFont AddElementFont(DocumentContext2 context, Stream stream)
        {
            // A font read from a stream has no path, so an empty string is passed.
            return XpsFont.CreateFromStream(context, stream, string.Empty, false);
        }

        /// <summary>
        /// The extension of the image format the stream's first bytes announce: PNG and TIFF by
        /// their signatures, JPEG otherwise. The stream is left at its start.
        /// </summary>
        private static string GetImageExtension(Stream stream)
        {
            // Only the first four bytes are needed. The stream must support seeking, since Seek is
            // called both before and after the read.
            byte[] head = new byte[4];
            stream.Seek(0, SeekOrigin.Begin);
            int read = stream.Read(head, 0, head.Length);
            stream.Seek(0, SeekOrigin.Begin);
            // A stream shorter than four bytes gives read below 4 and falls through to jpg, as
            // does any signature that matches neither check.
            if (read == 4 && head[0] == 0x89 && head[1] == 0x50 && head[2] == 0x4E && head[3] == 0x47)
                return "png";
            // The two TIFF byte orders are checked differently: the first form compares bytes 0 to
            // 2, the second compares bytes 0, 1 and 3. For example, the bytes 4D 4D 00 2A match
            // the second form.
            if (read == 4 && ((head[0] == 0x49 && head[1] == 0x49 && head[2] == 0x2A) || (head[0] == 0x4D && head[1] == 0x4D && head[3] == 0x2A)))
                return "tif";
            // Any other content, including a real JPEG, gives jpg.
            return "jpg";
        }

        #endregion
    }
}
