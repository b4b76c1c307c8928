using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Net;
using System.Text;

/// <summary>
/// Gathers the ASCII bytes seen while parsing. GetText returns null after Reset until Complete
/// runs.
/// </summary>
internal sealed class AsciiTextWriter2 : ReadCheckedBase
{
    private string text;
    private StringBuilder builder;

    public AsciiTextWriter2(DataBlock block, ReadCheckedBase parent) : base(block, parent)
    {
        dtl = new byte[][] { Encoding.ASCII.GetBytes(StringTable.Lookup(-823272728)) };
        dtk = new byte[][]
        {
            Encoding.ASCII.GetBytes(StringTable.Lookup(-823274112)),
            Encoding.ASCII.GetBytes(StringTable.Lookup(-823263778)),
            Encoding.ASCII.GetBytes(StringTable.Lookup(-823263786))
        };
        dtv(new IOperator[0]);
    }

    public string GetText()
    {
        return text;
    }

    public void SetText(string value)
    {
        text = value;
    }

    public override void Reset()
    {
        text = null;
        // The builder is created only here, so Reset must run before the first AppendCharacter.
        builder = new StringBuilder();
        base.Reset();
    }

    protected override void AppendCharacter(int index)
    {
        // Each byte is decoded on its own; bytes above 127 become '?' under ASCII decoding.
        builder.Append(Encoding.ASCII.GetString(new byte[] { dtn[index] }));
        base.AppendCharacter(index);
    }

    public override void Write(object value)
    {
        base.Write(value);
    }

    protected override void Complete()
    {
        text = builder.ToString();
        base.Complete();
    }
}

/// <summary>
/// Reads the response body at most once and caches it, because the response stream is consumed by
/// the first read.
/// </summary>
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
        // Read from the headers on every call. This is null if the header is absent, and throws
        // once the response has been released.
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
            // Reads in 8 KB chunks until Read returns 0. An empty body yields a zero-length array,
            // not null. Later calls return the same array, so every caller shares it.
            using (Stream stream = GetResponse().GetResponseStream())
            {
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
            SetBodyLoaded(true);
            return body;
        }
    }

    protected override void Release(bool disposing)
    {
        base.Release(disposing);
        // On dispose the response is closed and cleared. On the finalizer path it is closed only
        // if the body was read.
        if (disposing)
        {
            GetResponse().Close();
            SetResponse(default(T));
            return;
        }
        if (IsBodyLoaded())
        {
            GetResponse().Close();
        }
    }
}
