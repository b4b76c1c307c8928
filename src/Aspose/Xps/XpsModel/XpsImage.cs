using System.IO;

namespace Aspose.Xps.XpsModel
{
    /// <summary>
    /// An image resource of the document (JPEG, PNG, TIFF or Windows Media Photo).
    /// </summary>
    public sealed class XpsImage : XpsFileResource
    {
        /// <summary>
        /// File extension in lower case without its dot; it gives the content type.
        /// </summary>
        private string extension;

        private XpsImage(DocumentContext2 container, string path) : base(container, path)
        {
            extension = Path.GetExtension(path).TrimStart('.').ToLowerInvariant();
        }

        private XpsImage(DocumentContext2 container, Stream stream, string extension, bool isExternalResource)
            : base(container, stream, isExternalResource)
        {
            this.extension = extension;
        }

        /// <summary>
        /// An image stored in the package, read from the part at the path.
        /// </summary>
        private XpsImage(DocumentContext2 container, string partPath, bool isExternalResource) : base(container, isExternalResource)
        {
            filePath = partPath;
            extension = Path.GetExtension(partPath).TrimStart('.').ToLowerInvariant();
            Load();
        }

        internal static XpsImage CreateFromPart(DocumentContext2 container, string partPath)
        {
            return ResolveCached(container, new XpsImage(container, partPath, false));
        }

        internal static XpsImage CreateFromPath(DocumentContext2 container, string path)
        {
            return ResolveCached(container, new XpsImage(container, path));
        }

        internal static XpsImage CreateAnXpsImageFromStream(DocumentContext2 container, Stream stream, string extension, bool isExternalResource)
        {
            return ResolveFromStream(container, new XpsImage(container, (Stream)null, extension, isExternalResource), stream);
        }

        /// <summary>
        /// File extension in lower case without its dot.
        /// </summary>
        internal string GetExtension()
        {
            return extension;
        }

        internal override string GetContentType()
        {
            switch (extension)
            {
                case "jpg":
                case "jpeg":
                    return "image/jpeg";
                case "png":
                    return "image/png";
                case "tif":
                case "tiff":
                    return "image/tiff";
                default:
                    return "image/vnd.ms-photo";
            }
        }

        internal override string GetRelationshipType()
        {
            return "http://schemas.microsoft.com/xps/2005/06/required-resource";
        }
    }
}
