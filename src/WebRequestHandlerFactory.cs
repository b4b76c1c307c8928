/*
 * Chooses a request handler from the runtime type of a WebRequest, through one lazily created
 * shared factory instance.
 */
using System;
using System.Net;

internal sealed class WebRequestHandlerFactory
{
    private static WebRequestHandlerFactory instance;
    public WebRequestHandlerFactory() { }

    public static WebRequestHandlerFactory Instance()
    {
        if (instance == null)
            instance = new WebRequestHandlerFactory();
        return instance;
    }

    public IWebRequestHandler CreateHandler(WebRequest request)
    {
        // HTTP, FTP and file requests each get a new handler; any other request type throws an
        // ArgumentException that names that type.
        if (request is System.Net.HttpWebRequest)
            return new HttpWebRequestHandler();
        else if(request is System.Net.FtpWebRequest)
            return new FtpWebRequestHandler();
        else if(request is System.Net.FileWebRequest)
            return new FileWebRequestHandler();
        else
            throw new ArgumentException(StringTable.Lookup(-823314204) + request.GetType());
    }
}
