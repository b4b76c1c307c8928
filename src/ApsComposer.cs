using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Xml;

/// <summary>
/// Builds a fixed-page package from scene pages: one page part per page, a fixed document that
/// lists the pages and a document sequence that lists the document, marked as the package's start
/// part. Each page is drawn by the scene renderer into a bitmap, which the page shows through an
/// image brush over its whole area; the bitmap becomes an image part of the package.
/// </summary>
internal sealed class ApsComposer
{
    /// <summary>
    /// Page sizes are in points; page markup counts 96 units to the inch.
    /// </summary>
    private const float MarkupUnitsPerPoint = 96f / 72f;

    /// <summary>
    /// The bitmaps are drawn at twice the markup's resolution.
    /// </summary>
    private const float Resolution = 192f;

    private readonly DocumentInfo info;
    private readonly AppearanceOptions options;
    private readonly PackageSource package = new PackageSource();
    private readonly SectionExporter exporter;
    private int pageCount;

    internal ApsComposer(DocumentInfo info, AppearanceOptions options)
    {
        this.info = info;
        this.options = options;
        this.exporter = new SectionExporter(package);
        this.exporter.SetOptions(options);
    }

    internal DocumentInfo GetInfo()
    {
        return info;
    }

    /// <summary>
    /// The package being built; complete once the parameterless AddPrefix has run.
    /// </summary>
    internal PackageSource GetStream()
    {
        return package;
    }

    /// <summary>
    /// Adds a page part holding the page.
    /// </summary>
    internal void AddPrefix(BoxSize page)
    {
        pageCount++;
        exporter.StartSection(pageCount);
        float width = page.GetWidth() * MarkupUnitsPerPoint;
        float height = page.GetHeight() * MarkupUnitsPerPoint;

        MarkupWriter writer = new MarkupWriter(exporter.GetCurrentSection().GetStream(), false);
        writer.StartRootElement(StringTable.Lookup(-823220319));
        writer.WriteAttribute(StringTable.Lookup(-823320520), StringTable.Lookup(-823222156));
        writer.WriteAttribute(StringTable.Lookup(-823221167), StringTable.Lookup(-823221177));
        writer.WriteFloatAttribute(StringTable.Lookup(-823221187), width);
        writer.WriteFloatAttribute(StringTable.Lookup(-823221199), height);

        writer.StartElement(StringTable.Lookup(-823220990));
        writer.WriteAttribute(StringTable.Lookup(-823220937), string.Format("{0}0,0 {1}{2},0 {2},{3} 0,{3} Z",
            StringTable.Lookup(-823287933), StringTable.Lookup(-823287877), NumberFormatter2.FormatFloat(width), NumberFormatter2.FormatFloat(height)));
        writer.StartElement(writer.GetPrefixStack().Peek() + StringTable.Lookup(-823351853) + StringTable.Lookup(-823219710));
        BrushSerializer.WriteImageBrush(writer, exporter, RenderPage(page), null, new RectangleF(0, 0, width, height), WrapMode.Clamp, null, float.MinValue);
        writer.EndElement();
        writer.EndElement();
        writer.EndDocument();
    }

    /// <summary>
    /// Writes the fonts and images of the pages, the fixed document and the document sequence.
    /// </summary>
    internal void AddPrefix()
    {
        exporter.ExportAll();

        string documentName = string.Format(StringTable.Lookup(-823203899), 1) + StringTable.Lookup(-823204310);
        TicketOptions document = new TicketOptions(documentName, "application/vnd.ms-package.xps-fixeddocument+xml");
        package.GetParts().AddOrReplace(document);
        XmlDocument documentXml = CreateRoot("FixedDocument");
        for (int number = 1; number <= pageCount; number++)
        {
            AddSource(documentXml, "PageContent", string.Format(StringTable.Lookup(-823304856), number));
        }
        documentXml.Save(document.GetStream());

        TicketOptions sequence = new TicketOptions(StringTable.Lookup(-823222267), StringTable.Lookup(-823222234));
        package.GetParts().AddOrReplace(sequence);
        XmlDocument sequenceXml = CreateRoot(StringTable.Lookup(-823222041));
        AddSource(sequenceXml, StringTable.Lookup(-823222133), documentName);
        sequenceXml.Save(sequence.GetStream());
        package.GetPackageRelationships().Add(StringTable.Lookup(-823221938), sequence.GetName(), false);
    }

    private static XmlDocument CreateRoot(string name)
    {
        XmlDocument document = new XmlDocument();
        document.AppendChild(document.CreateElement(name, StringTable.Lookup(-823222156)));
        document.DocumentElement.SetAttribute(StringTable.Lookup(-823320520), StringTable.Lookup(-823222156));
        return document;
    }

    private static void AddSource(XmlDocument document, string name, string source)
    {
        XmlElement element = document.CreateElement(name, StringTable.Lookup(-823222156));
        element.SetAttribute(StringTable.Lookup(-823221517), source);
        document.DocumentElement.AppendChild(element);
    }

    /// <summary>
    /// Draws the page on white and returns it as PNG bytes.
    /// </summary>
    private byte[] RenderPage(BoxSize page)
    {
        int width = System.Math.Max(1, (int)System.Math.Round(page.GetWidth() * Resolution / 72d));
        int height = System.Math.Max(1, (int)System.Math.Round(page.GetHeight() * Resolution / 72d));
        using (Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb))
        {
            bitmap.SetResolution(Resolution, Resolution);
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                graphics.SmoothingMode = SmoothingMode.AntiAlias;
                graphics.Clear(Color.White);
                new ElementRenderer().Render(page, graphics);
            }
            using (MemoryStream stream = new MemoryStream())
            {
                bitmap.Save(stream, ImageFormat.Png);
                return stream.ToArray();
            }
        }
    }
}
