/*
 * Handler for FileWebRequest whose Handle leaves the request and the headers untouched.
 */
using System.Net;

internal sealed class FileWebRequestHandler : WebRequestHandlerBase<FileWebRequest>
{
    public FileWebRequestHandler()
    {
    }

    protected override void Handle(FileWebRequest wr, BrowserHeaders createFactory)
    {
    }
}
