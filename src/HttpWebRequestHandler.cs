using System.Net;

/// <summary>
/// Puts the browser headers on an HTTP request. The user agent and accept headers are restricted
/// on HttpWebRequest and go through its properties; the other restricted headers are left out.
/// </summary>
internal sealed class HttpWebRequestHandler : WebRequestHandlerBase<HttpWebRequest>
{
    public HttpWebRequestHandler()
    {
    }

    protected override void Handle(HttpWebRequest request, BrowserHeaders headers)
    {
        string userAgent = headers[HttpRequestHeader.UserAgent];
        if (userAgent != null)
            request.UserAgent = userAgent;
        string accept = headers[HttpRequestHeader.Accept];
        if (accept != null)
            request.Accept = accept;
        foreach (string name in headers.AllKeys)
        {
            if (!WebHeaderCollection.IsRestricted(name))
                request.Headers[name] = headers[name];
        }
    }
}
