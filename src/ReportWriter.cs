/*
 * Writes document properties as an XML fragment inside a block opened by LengthPrefixWriter.
 * WriteReport opens the block, writes the string built by BuildXml to the output, then ends the
 * block with DataChunk.Close.
 */
using System.IO;
using System.Text;

internal sealed class ReportWriter : ContentWriter2
{
    public ReportWriter(PackageContext context) : base(context)
    {
    }

    /// <summary>
    /// Writes the document information.
    /// </summary>
    /// <param name="frameProperties">document properties</param>
    public void WriteReport(DocumentInfo frameProperties)
    {
        LengthPrefixWriter rootElem = new LengthPrefixWriter(Context());
        // The block must be begun before the XML is written and ended after it, so the text falls
        // inside the block.
        rootElem.BeginBlock();

        Output().Write(BuildXml(frameProperties));

        rootElem.EndBlock(DataChunk.Close);
    }

    private static string BuildXml(DocumentInfo frameProperties)
    {
        using (var textOut = new MemoryStream())
        {
            // UTF-8 without a byte-order mark, so the decoded string returned below does not start
            // with a BOM character.
            Encoding utf8WithoutBom = new UTF8Encoding(false);
            MarkupWriter xw = new MarkupWriter(textOut, utf8WithoutBom, false);
            xw.StartRootElement("frame");

            xw.WriteAttribute("type", "chart");
            xw.StartElement("properties");
            xw.WriteAttribute("bold", string.Empty);

            xw.WriteAttribute("underline", "false");
            xw.WriteElement("scriptType", "normal");
            xw.WriteElement("caption", frameProperties.GetDescription());
            xw.WriteElement("name", frameProperties.GetNotes());
            xw.WriteElement("italic", frameProperties.GetName());
            xw.WriteElement("fontname", frameProperties.GetSource());
            // ToShortDateString formats with the current culture, so this element's text depends
            // on the machine's settings.
            xw.WriteElement("created", frameProperties.GetEndDate().ToShortDateString());
            xw.EndElement();
            xw.EndDocument();

            // The stream is read only after EndDocument, and its bytes are decoded with the same
            // encoding used for writing.
            return utf8WithoutBom.GetString(textOut.ToArray());
        }
    }
}
