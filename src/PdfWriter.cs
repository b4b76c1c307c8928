using System.IO;
using Aspose.Xps;

/// <summary>
/// Writes rendered pages to a PDF file: one page per scene, of the scene's size in points, with
/// the content its scene gives and an outline entry for each outline marker, under the save
/// options.
/// </summary>
internal static class PdfWriter
{
    internal static void Write(BoxSize[] pages, string path, PdfSaveOptions options)
    {
        using (FileStream stream = new FileStream(path, FileMode.Create, FileAccess.Write))
        {
            Write(pages, stream, options);
        }
    }

    internal static void Write(BoxSize[] pages, Stream stream, PdfSaveOptions options)
    {
        PdfDocumentWriter document = new PdfDocumentWriter(stream, options.ToNativeOptions());
        DocumentContext3 context = document.GetContext();
        foreach (BoxSize page in pages)
        {
            ContentStreamBuilder content = new ContentStreamBuilder(context);
            ParentContext annotations = new ParentContext(context, page.GetWidth(), page.GetHeight());
            using (PdfContentVisitor visitor = new PdfContentVisitor(document, content, annotations))
            {
                page.Render(visitor);
                int index = document.AddPage(page.GetWidth(), page.GetHeight(), content, annotations);
                foreach (System.Collections.Generic.KeyValuePair<LabeledPoint2, float> marker in visitor.GetOutlineMarkers())
                {
                    document.AddOutline(marker.Key.GetLabel(), marker.Key.GetIndex(), index, marker.Value);
                }
            }
        }
        document.Close();
    }
}
