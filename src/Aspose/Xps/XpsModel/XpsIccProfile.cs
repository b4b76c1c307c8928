/*
 * Models an ICC color profile as an XPS file resource. The constructors are private, so the two
 * static factories are the only way to create one. Each factory builds a bare instance and returns
 * whatever the base class's resolve helpers make of it, keyed by a path or fed a stream.
 */
using System.IO;

namespace Aspose.Xps.XpsModel
{
    /// <summary>
    /// Represents a Profile for a device color space.
    /// </summary>
    public sealed class XpsIccProfile : XpsFileResource
    {
        #region Constructors

        private XpsIccProfile(DocumentContext2 doc, string uri) : base(doc, uri)
        {
        }

        private XpsIccProfile(DocumentContext2 doc, Stream strm, bool lazy = false) : base(doc, strm, lazy)
        {
        }

        #endregion

        #region Internal Members

        internal static XpsIccProfile CreateFromPath(DocumentContext2 doc, string uri)
        {
            // The new object is only a candidate: callers receive the result of ResolveCached, not
            // necessarily this instance.
            return ResolveCached<XpsIccProfile>(doc, new XpsIccProfile(doc, uri));
        }

        internal static XpsIccProfile CreateFromStream(DocumentContext2 doc, Stream strm, bool lazy)
        {
            // The instance is built without a stream, and lazy is forwarded to the base
            // constructor. The caller's stream goes separately to ResolveFromStream.
            return ResolveFromStream<XpsIccProfile>(doc, new XpsIccProfile(doc, (Stream)null, lazy), strm);
        }

        /// <summary>
        /// Returns content type string.
        /// </summary>
        internal override sealed string GetContentType()
        {
            return StringTable.Lookup(-823204959);
        }

        /// <summary>
        /// Returns relationship type string.
        /// </summary>
        internal override sealed string GetRelationshipType()
        {
            return StringTable.Lookup(-823205808);
        }

        #endregion
    }
}
