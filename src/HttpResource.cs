using System.Net;
using System.Text;

/// <summary>
/// A resource read from a HttpWebResponse; the body is read once, on first use.
/// </summary>
internal sealed class HttpResource : ResponseAdapter<HttpWebResponse>
{
    public HttpResource(HttpWebResponse response, Encoding encoding) : base(response, encoding)
    {
    }
}
