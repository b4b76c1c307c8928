using System.Net;

/// <summary>
/// Base of the request handlers for one kind of web request: the request is cast to that kind
/// before it is handled, so a request of another kind throws InvalidCastException.
/// </summary>
internal abstract class WebRequestHandlerBase<T> : IWebRequestHandler where T : WebRequest
{
    public void ApplyHeaders(WebRequest request, BrowserHeaders headers)
    {
        Handle((T)request, headers);
    }

    protected abstract void Handle(T request, BrowserHeaders headers);
}
