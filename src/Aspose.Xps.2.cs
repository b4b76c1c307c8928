using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Net;
using System.Text;

/// <summary>
/// Writes fonts and images as package parts and records every exported name against the current
/// section part. StartSection must run before any export, or currentSection is null and the
/// registration throws.
/// </summary>
internal sealed class SectionExporter : ImageLoader
{
    private readonly PackageSource host;
    private TicketOptions currentSection;
    private AppearanceOptions options;

    internal SectionExporter(PackageSource host) : base(StringTable.Lookup(-823310623))
    {
        this.host = host;
    }

    internal override string ExportText(FontMetrics2 font)
    {
        string name = base.ExportText(font);
        currentSection.ric().eew(StringTable.Lookup(-823305047), name, false);
        return name;
    }

    internal override ResourceEntry3 ExportBinary(byte[] data, ImageData image)
    {
        ResourceEntry3 entry = base.ExportBinary(data, image);
        currentSection.ric().eew(StringTable.Lookup(-823305047), entry.GetName(), false);
        return entry;
    }

    internal override void ExportAll()
    {
        // SetOptions must be called before this, since options is read for every font. Fonts are
        // added first, then one part per image entry.
        foreach (KeyValuePair<string, CharacterCodeEncoder> pair in rri())
        {
            host.phy().hyh(ResourceBuilder.mfj(pair.Value, pair.Key, options.rjw()));
        }
        foreach (ResourceEntry3 entry in rrk().Values)
        {
            TicketOptions part = CreatePart(entry);
            host.phy().hyh(part);
        }
    }

    internal void StartSection(int index)
    {
        // The index forms the part name, so reusing an index yields a second part with the same
        // name.
        TicketOptions section = new TicketOptions(string.Format(StringTable.Lookup(-823304856), index), StringTable.Lookup(-823304955));
        host.phy().hyh(section);
        // Exports made after this point register with this section until the next call.
        currentSection = section;
    }

    private static TicketOptions CreatePart(ResourceEntry3 entry)
    {
        // The content type comes from sniffing the bytes. Anything other than PNG, JPEG or TIFF
        // throws in GetContentType.
        ImageFormat2 format = ImageInspector.DetectFormat(entry.GetData());
        TicketOptions part = new TicketOptions(entry.GetName(), GetContentType(format));
        part.GetStream().Write(entry.GetData(), 0, entry.GetData().Length);
        return part;
    }

    private static string GetContentType(ImageFormat2 format)
    {
        switch (format)
        {
            case ImageFormat2.Png:
                return StringTable.Lookup(-823324148);
            case ImageFormat2.Jpeg:
                return StringTable.Lookup(-823324119);
            case ImageFormat2.Tiff:
                return StringTable.Lookup(-823304746);
            default:
                throw new InvalidOperationException(StringTable.Lookup(-823325282));
        }
    }

    internal PackageSource GetHost()
    {
        return host;
    }

    internal TicketOptions GetCurrentSection()
    {
        return currentSection;
    }

    internal AppearanceOptions GetOptions()
    {
        return options;
    }

    internal void SetOptions(AppearanceOptions value)
    {
        options = value;
    }
}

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
