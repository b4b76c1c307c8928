/*
 * Holds the bytes of an XPS resource (image, ICC profile or font) in a content stream. When the
 * resource is external the bytes come from a file on disk; when it is embedded they come from the
 * container's package part. Resources are shared per container under a key from
 * DashArrayFormatter.ComputeSha1 over their bytes: ResolveFromStream and ResolveCached either
 * return the instance already registered under that key or register the given one. CreateForPath
 * picks the subclass factory from the file extension.
 */
using System;
using System.IO;


namespace Aspose.Xps.XpsModel
{
	/// <summary>
	/// Provides access to internal XPS-resource.
	/// </summary>
	public class XpsFileResource
	{
		internal DocumentContext2 store;
        internal string filePath = null;
        internal bool _ExternalResource;
        internal Stream content;

        /// <summary>
        /// The virtual Load is called at the end, so a subclass override would run before the
        /// subclass constructor body. XpsFont is excluded from the CheckFunctionCall step.
        /// </summary>
        internal XpsFileResource(DocumentContext2 container, string scr)
		{
			if (!(this is XpsFont))
			{
				DashArrayFormatter.CheckFunctionCall(scr);
			}
			store = container;
            filePath = scr;
            _ExternalResource = true;
            Load();
		}

        /// <summary>
        /// Leaves content null and loads nothing, so XpsFont can set its own fields before calling
        /// Load itself.
        /// </summary>
        internal XpsFileResource(DocumentContext2 container, bool isExternalResource = false)
        {
            store = container;
            _ExternalResource = isExternalResource;
        }

        /// <summary>
        /// Always gives the resource its own MemoryStream, even when the stream is null.
        /// ResolveFromStream relies on it as the copy target.
        /// </summary>
        internal XpsFileResource(DocumentContext2 container, Stream fileResourceStream, bool isExternalResource = false)
        {
            content = new MemoryStream();
            if (fileResourceStream != null)
            {
                DashArrayFormatter.CopyStream(fileResourceStream, content);
            }
            store = container;
            _ExternalResource = isExternalResource;
        }

        /// <summary>
        /// An external file is copied whole into memory and closed again before returning, and a
        /// missing file throws ArgumentException. An embedded resource uses the package part's
        /// stream directly after its path is normalized.
        /// </summary>
        internal virtual void Load()
        {
            if (_ExternalResource)
            {
                if (!File.Exists(filePath))
                {
                    throw new ArgumentException(string.Format(@"Couldn't open file {0}.", filePath));
                }
                content = new MemoryStream();
                using (Stream file = File.OpenRead(filePath))
                {
                    DashArrayFormatter.CopyStream(file, content);
                }
            }
            else
            {
                filePath = DashArrayFormatter.Normalize(filePath);
                content = store.GetPackagePart(filePath).GetStream();
            }
        }

        /// <summary>
        /// A resource registered under the same key must have exactly type T, and a subclass does
        /// not count; otherwise ArgumentException is thrown. If nothing matches, the given resource
        /// is registered first and only then filled from the stream. The caller's stream is rewound
        /// to 0 on every exit, including the throw.
        /// </summary>
        internal static T ResolveFromStream<T>(DocumentContext2 container, T fileResource, Stream fileResourceStream) where T : XpsFileResource
        {
            fileResourceStream.Seek(0, SeekOrigin.Begin);
            try
            {
                string sha1 = DashArrayFormatter.ComputeSha1(fileResourceStream);
                var existingResource = container.GetFileResource(sha1);
                if (existingResource != null)
                {
                    if (existingResource.GetType() != typeof(T))
                    {
                        throw new ArgumentException("There is already an xps resource with such key but with another type.");
                    }

                    return existingResource as T;
                }

                container.AddFileResource(sha1, fileResource);

                DashArrayFormatter.CopyStream(fileResourceStream, fileResource.GetContent());
                return fileResource;
            }
            finally
            {
                fileResourceStream.Seek(0, SeekOrigin.Begin);
            }
        }

        /// <summary>
        /// Same lookup as ResolveFromStream, but it hashes the resource's already loaded content
        /// and copies nothing. The given instance is dropped in favour of a cached one with equal
        /// bytes.
        /// </summary>
        internal static T ResolveCached<T>(DocumentContext2 container, T fileResource) where T : XpsFileResource
        {
            try
            {
                fileResource.content.Seek(0, SeekOrigin.Begin);

                string sha1 = DashArrayFormatter.ComputeSha1(fileResource.content);
                var existingResource = container.GetFileResource(sha1);
                if (existingResource != null)
                {
                    if (existingResource.GetType() != typeof(T))
                    {
                        throw new ArgumentException("There is already an xps resource with such key but with another type.");
                    }

                    return existingResource as T;
                }

                container.AddFileResource(sha1, fileResource);

                return fileResource;
            }
            finally
            {
                fileResource.content.Seek(0, SeekOrigin.Begin);
            }
        }

        internal static XpsFileResource CreateForPath(DocumentContext2 container, string scr, Stream stream)
        {
            XpsFileResource result = null;
            // For "Fonts/A.TTF" this gives "ttf". Any extension not listed leaves result null,
            // which is returned as is.
            string ext = Path.GetExtension(scr).TrimStart('.').ToLowerInvariant();
            switch (ext)
            {
				case "jpeg":
				case "jpg":
				case "png":
				case "tif":
				case "tiff":
				case "wdp":
					result = XpsImage.CreateAnXpsImageFromStream(container, stream, ext, false);
					break;
				case "icc":
					result = XpsIccProfile.CreateFromStream(container, stream, false);
					break;
				case "odttf":
				case "ttc":
				case "ttf":
					result = XpsFont.CreateFromStream(container, stream, scr, false);
					break;
            }

            // The resolved instance may be one already cached under the same key, so its path is
            // overwritten here as well.
            if (result != null)
            {
                result.filePath = scr;
            }

            return result;
        }

        /// <summary>
        /// A later Load then reads from the package part instead of the file system.
        /// </summary>
        internal void MarkEmbedded()
        {
            _ExternalResource = false;
        }
        internal string GetPath()
        {
            return filePath;
        }

        internal void SetPath(string resourcePath)
        {
            filePath = resourcePath;
        }

        internal Stream GetContent()
        {
            return content;
        }

        /// <summary>
        /// The base resource has no content or relationship type; subclasses override both.
        /// </summary>
        internal virtual string GetContentType()
        {
            return null;
        }

        internal virtual string GetRelationshipType()
        {
            return null;
        }
    }
}
