/*
 * Wraps a WebResponse as a LoadResult, taking the content type from its headers and the body from
 * its response stream on the first read of Content. The body is kept after one full read, so later
 * reads return the same array. Release closes the response when disposing, and otherwise only once
 * the body has been read.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Net;
using System.Text;

internal abstract class ResponseAdapter<T> : LoadResult where T : WebResponse
{
    private readonly Encoding encoding;
    private byte[] body;
    private bool bodyLoaded;
    private T response;

    protected ResponseAdapter(T response, Encoding encoding)
    {
        this.encoding = encoding;
        SetResponse(response);
    }

    protected bool IsBodyLoaded()
    {
        return bodyLoaded;
    }

    private void SetBodyLoaded(bool value)
    {
        bodyLoaded = value;
    }

    protected T GetResponse()
    {
        return response;
    }

    private void SetResponse(T value)
    {
        response = value;
    }

    public override string ContentType
    {
        get { return GetResponse().Headers[HttpResponseHeader.ContentType]; }
    }

    public override Encoding Encoding
    {
        get { return encoding; }
    }

    public override byte[] Content
    {
        get
        {
            if (IsBodyLoaded())
            {
                return body;
            }
            using (Stream stream = GetResponse().GetResponseStream())
            {
                // Copies in 8192-byte chunks until Read returns 0; a 20000-byte body takes three
                // reads plus a final zero read.
                byte[] buffer = new byte[8192];
                using (MemoryStream memory = new MemoryStream())
                {
                    int read;
                    while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        memory.Write(buffer, 0, read);
                    }
                    body = memory.ToArray();
                }
            }
            // Set only after a complete copy, so a read that throws is retried on the next access.
            SetBodyLoaded(true);
            return body;
        }
    }

    protected override void Release(bool disposing)
    {
        base.Release(disposing);
        if (disposing)
        {
            GetResponse().Close();
            // Later calls to GetResponse return null after this.
            SetResponse(default(T));
            return;
        }
        if (IsBodyLoaded())
        {
            GetResponse().Close();
        }
    }
}
