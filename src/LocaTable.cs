/*
 * Builds the whole XMP packet as text in the constructor, reading the compliance setting and the
 * clock once, so the packet holds the settings and time current when the object is made. Parameter
 * writing then adds only the two entries that mark the stream as XML metadata.
 */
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
        // Only PdfA1a gives conformance A; every other compliance setting, including one that is
        // not PDF/A at all, is written as B.
        string conformance = context.GetSaveOptions().GetCompliance() == PdfComplianceCore.PdfA1a ? "A" : "B";
        // Local time without a zone offset, formatted with the invariant culture so digits and
        // separators never follow the current culture; this one value fills both the create and
        // the modify date.
        string date = DateTime.Now.ToString("yyyy-MM-dd'T'HH:mm:ss", CultureInfo.InvariantCulture);
        WriteLine("<?xpacket begin=\"\xEF\xBB\xBF\" id=\"W5M0MpCehiHzreSzNTczkc9d\"?>");
        WriteLine("<x:xmpmeta xmlns:x=\"adobe:ns:meta/\">");
        WriteLine("<rdf:RDF xmlns:rdf=\"http://www.w3.org/1999/02/22-rdf-syntax-ns#\">");
        WriteLine("<rdf:Description rdf:about=\"\" xmlns:pdfaid=\"http://www.aiim.org/pdfa/ns/id/\">");
        // The part is fixed at 1 whatever the compliance setting is.
        WriteLine("<pdfaid:part>1</pdfaid:part>");
        WriteLine("<pdfaid:conformance>" + conformance + "</pdfaid:conformance>");
        WriteLine("</rdf:Description>");
        WriteLine("<rdf:Description rdf:about=\"\" xmlns:xmp=\"http://ns.adobe.com/xap/1.0/\">");
        WriteLine("<xmp:CreateDate>" + date + "</xmp:CreateDate>");
        WriteLine("<xmp:ModifyDate>" + date + "</xmp:ModifyDate>");
        WriteLine("</rdf:Description>");
        WriteLine("</rdf:RDF>");
        WriteLine("</x:xmpmeta>");
        WriteLine("<?xpacket end=\"w\"?>");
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
