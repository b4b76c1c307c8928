/*
 * Loads a resource named by a URI string into a LoadResult. LoadResource sends strings with a
 * table-listed prefix to LoadFromDataUri, which decodes the payload from the string itself. It
 * resolves all other strings against a base with ResolveUri and reads them with LoadFromUri.
 * LoadFromUri picks a reader by scheme: the abstract ReadBytes, ReadFileBytes, or a WebRequest
 * whose response CreateResponseResult wraps by response type. Exceptions raised inside
 * LoadFromDataUri and LoadFromUri come back as error results. Subclasses override the virtual
 * steps.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

internal abstract class ResourceLoader
{
    /// <summary>
    /// Compiled once and shared by every instance; LoadFromDataUri reads three named groups from
    /// it: a content type, a group whose success selects decoding, and the encoded payload.
    /// </summary>
    private static readonly Regex DataUriPattern = new Regex(StringTable.Lookup(-823314159), RegexOptions.IgnoreCase | RegexOptions.Compiled);

    /// <summary>
    /// Reader for one scheme in LoadFromUri; if it leaves contentType null, LoadFromUri tries to
    /// infer a type from the extension.
    /// </summary>
    protected abstract byte[] ReadBytes(Uri uri, ref string contentType);

    /// <summary>
    /// Opens a resource embedded in the assembly, named by its namespace and file name; null when
    /// the assembly has no such resource.
    /// </summary>
    public static Stream OpenStream(string name, string resourceNamespace, System.Reflection.Assembly assembly)
    {
        return assembly.GetManifestResourceStream(resourceNamespace + "." + name);
    }

    public virtual Uri ResolveUri(Uri baseUri, string relativeOrAbsoluteUri)
    {
        if (baseUri == null || !baseUri.IsAbsoluteUri && baseUri.OriginalString.Length == 0)
        {
            Uri uri = new Uri(relativeOrAbsoluteUri, UriKind.RelativeOrAbsolute);
            if (!uri.IsAbsoluteUri && uri.OriginalString.Length > 0)
                uri = new Uri(Path.GetFullPath(relativeOrAbsoluteUri));
            return uri;
        }
        if (string.IsNullOrEmpty(relativeOrAbsoluteUri))
            return baseUri;
        return !baseUri.IsAbsoluteUri ? this.ResolveUri(new Uri(Path.GetFullPath(baseUri.OriginalString)), relativeOrAbsoluteUri) : new Uri(baseUri, relativeOrAbsoluteUri);
    }

    public LoadResult LoadResource(Uri baseUri, string relativeOrAbsoluteUri, BrowserHeaders headers)
    {
        if (relativeOrAbsoluteUri != null && relativeOrAbsoluteUri.StartsWith(StringTable.Lookup(-823314046)))
        {
            try
            {
                return this.LoadFromDataUri(relativeOrAbsoluteUri, headers);
            }
            catch (Exception ex)
            {
                // A string the pattern rejects, or a payload Convert.FromBase64String cannot
                // decode, becomes an error result instead of propagating.
                return this.CreateErrorResult(ex);
            }
        }
        else
            return this.LoadFromUri(this.ResolveUri(baseUri, relativeOrAbsoluteUri), headers);
    }

    protected virtual LoadResult LoadFromUri(Uri absoluteUri, BrowserHeaders headers)
    {
        string contentType = null;
        try
        {
            byte[] data = null;
            string scheme = absoluteUri.Scheme;
            // Schemes are compared exactly with table entries; a scheme matching none leaves data
            // null, giving a result with no bytes rather than an error.
            if (scheme == StringTable.Lookup(-823263367))
                data = this.ReadBytes(absoluteUri, ref contentType);
            else if (scheme == StringTable.Lookup(-823313994) || scheme == StringTable.Lookup(-823314005))
                return this.FetchResponse(absoluteUri, headers);
            else if (scheme == StringTable.Lookup(-823312801))
                data = this.ReadFileBytes(absoluteUri, ref contentType);
            // Only when the reader set no type is one extension mapped to a type; any other
            // extension leaves it null.
            if (contentType == null)
            {
                string extension = Path.GetExtension(absoluteUri.AbsoluteUri);
                if (extension == StringTable.Lookup(-823312815))
                    contentType = StringTable.Lookup(-823312822);
            }
            return this.CreateBinaryResult(data, null, contentType);
        }
        catch (Exception ex)
        {
            return this.CreateErrorResult(ex);
        }
    }

    protected virtual WebRequest CreateWebRequest(Uri uri, BrowserHeaders headers)
    {
        WebRequest webRequest = WebRequest.Create(uri);
        // Every request carries the default credentials of the process.
        webRequest.Credentials = CredentialCache.DefaultCredentials;
        // Headers are applied only when given, by a handler the factory chooses for this request.
        if (headers != null)
            WebRequestHandlerFactory.Instance().CreateHandler(webRequest).ApplyHeaders(webRequest, headers);
        return webRequest;
    }

    protected virtual LoadResult FetchResponse(Uri absoluteUri, BrowserHeaders headers)
    {
        WebRequest webRequest = this.CreateWebRequest(absoluteUri, headers);
        return this.CreateResponseResult(webRequest.GetResponse());
    }

    /// <summary>
    /// The default returns no bytes, so that scheme gives an empty result unless a subclass
    /// overrides this.
    /// </summary>
    protected virtual byte[] ReadFileBytes(Uri uri, ref string contentType) => null;

    protected virtual LoadResult LoadFromDataUri(string dataUri, BrowserHeaders headers)
    {
        Match match = ResourceLoader.DataUriPattern.Match(dataUri);
        // The input string is formatted into the message; LoadResource turns this exception into
        // an error result.
        if (!match.Success)
            throw new FormatException(string.Format(StringTable.Lookup(-823312773), dataUri));
        string contentType = match.Groups[StringTable.Lookup(-823312879)].Value;
        // When the selecting group did not match, the result holds no data and no type, even if a
        // type was captured.
        return match.Groups[StringTable.Lookup(-823312886)].Success ? this.CreateResult(Convert.FromBase64String(match.Groups[StringTable.Lookup(-823312839)].Value), contentType) : this.CreateBinaryResult(null, null, null);
    }

    protected LoadResult CreateErrorResult(Exception exception)
    {
        return new LoadResult(exception);
    }

    protected LoadResult CreateResult(byte[] data)
    {
        return this.CreateBinaryResult(data, null, null);
    }

    protected LoadResult CreateResult(byte[] data, Encoding encoding)
    {
        return this.CreateBinaryResult(data, encoding, null);
    }

    protected LoadResult CreateResult(byte[] data, string contentType)
    {
        return this.CreateBinaryResult(data, null, contentType);
    }

    protected virtual LoadResult CreateBinaryResult(byte[] data, Encoding encoding, string contentType)
    {
        // A null encoding falls back to Encoding.Default; contentType may stay null.
        return new BinaryResource(data, encoding ?? Encoding.Default, contentType);
    }

    protected LoadResult CreateResponseResult(WebResponse webResponse) => this.CreateResponseResult(webResponse, null);

    /// <summary>
    /// Wraps the response by its concrete type, checked as HTTP, then FTP, then file. Any other
    /// type throws ArgumentException naming it, which LoadFromUri catches as an error result.
    /// </summary>
    protected virtual LoadResult CreateResponseResult(WebResponse webResponse, Encoding encoding)
    {
        Encoding encoding1 = encoding ?? Encoding.Default;
        HttpWebResponse webResponse1 = webResponse as HttpWebResponse;
        if (webResponse1 != null)
            return new HttpResource(webResponse1, encoding1);
        FtpWebResponse webResponse2 = webResponse as FtpWebResponse;
        if (webResponse2 != null)
            return new FtpResource(webResponse2, encoding1);
        FileWebResponse webResponse3 = webResponse as FileWebResponse;
        if (webResponse3 != null)
            return new FileResource(webResponse3, encoding1);
        throw new ArgumentException(StringTable.Lookup(-823312846) + webResponse.GetType());
    }
}
