using System.Net;

/// <summary>
/// Puts the browser headers on a web request in the way its kind of request accepts them.
/// </summary>
internal interface IWebRequestHandler
{
    void ApplyHeaders(WebRequest request, BrowserHeaders headers);
}
