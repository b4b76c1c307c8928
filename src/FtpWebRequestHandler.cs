using System.Net;

/// <summary>
/// Copies the browser headers into an FTP request's header collection; FTP itself sends none of
/// them.
/// </summary>
internal sealed class FtpWebRequestHandler : WebRequestHandlerBase<FtpWebRequest>
{
    public FtpWebRequestHandler()
    {
    }

    protected override void Handle(FtpWebRequest request, BrowserHeaders headers)
    {
        foreach (string name in headers.AllKeys)
            request.Headers[name] = headers[name];
    }
}
