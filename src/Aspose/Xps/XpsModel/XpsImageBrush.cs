using System.Drawing;
using System.Xml;

namespace Aspose.Xps.XpsModel
{
    /// <summary>
    /// A brush that paints an image.
    /// </summary>
    public sealed class XpsImageBrush : XpsTilingBrush
    {
        private XpsImage image;
        private string imageSource;

        internal XpsImageBrush(DocumentContext2 context, XpsImage image, RectangleF viewbox, RectangleF viewport)
            : base(context, viewbox, viewport)
        {
            this.image = image;
            if (image != null)
                imageSource = image.GetPath();
        }

        public XpsImage Image
        {
            get { return image; }
        }

        /// <summary>
        /// URI of the image part the brush refers to.
        /// </summary>
        internal string ImageSource
        {
            get { return imageSource; }
        }

        /// <summary>
        /// Sets the URI of the image part, as the saver gives it when it places the image.
        /// </summary>
        internal void SetImageSource(string source)
        {
            imageSource = source;
        }

        /// <summary>
        /// The image is read from the package part the image source names.
        /// </summary>
        internal override void ParseXml(XmlElement element)
        {
            base.ParseXml(element);
            imageSource = element.GetAttribute(StringTable.Lookup(-823304407));
            image = XpsImage.CreateFromPart(Context, imageSource);
        }

        internal override XpsElement CreateCopy(bool deep, DocumentContext2 package, XpsElement parent, int parentIndex)
        {
            XpsImageBrush copy = new XpsImageBrush(package, image, Viewbox, Viewport);
            copy.imageSource = imageSource;
            CopyTilingTo(copy, package);
            return copy;
        }

        internal override void Accept(XpsModelVisitor visitor)
        {
            visitor.VisitImageBrush(this);
        }
    }
}
