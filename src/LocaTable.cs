using System;
using System.Globalization;
using Aspose.Rendering.Pdf;

/// <summary>
/// The document's XMP metadata stream, as PDF/A asks for: the PDF/A part and conformance level
/// and the creation date. Written uncompressed, so the packet stays readable.
/// </summary>
internal sealed class LocaTable : ContentStreamBuilder
{
    internal LocaTable(DocumentContext3 context) : base(context)
    {
        string conformance = context.rev().GetCompliance() == PdfComplianceCore.PdfA1a ? "A" : "B";
        string date = DateTime.Now.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture);
        cai("<?xpacket begin=\"\xEF\xBB\xBF\" id=\"W5M0MpCehiHzreSzNTczkc9d\"?>");
        cai("<x:xmpmeta xmlns:x=\"adobe:ns:meta/\">");
        cai("<rdf:RDF xmlns:rdf=\"http://www.w3.org/1999/02/22-rdf-syntax-ns#\">");
        cai("<rdf:Description rdf:about=\"\" xmlns:pdfaid=\"http://www.aiim.org/pdfa/ns/id/\">");
        cai("<pdfaid:part>1</pdfaid:part>");
        cai("<pdfaid:conformance>" + conformance + "</pdfaid:conformance>");
        cai("</rdf:Description>");
        cai("<rdf:Description rdf:about=\"\" xmlns:xmp=\"http://ns.adobe.com/xap/1.0/\">");
        cai("<xmp:CreateDate>" + date + "</xmp:CreateDate>");
        cai("<xmp:ModifyDate>" + date + "</xmp:ModifyDate>");
        cai("</rdf:Description>");
        cai("</rdf:RDF>");
        cai("</x:xmpmeta>");
        cai("<?xpacket end=\"w\"?>");
    }

    internal override FilterDescriptor CreateFilter()
    {
        return null;
    }

    internal override void WriteParameters(ContentWriter writer)
    {
        writer.WriteEntry("/Type", "/Metadata", false);
        writer.WriteEntry("/Subtype", "/XML", false);
    }
}
