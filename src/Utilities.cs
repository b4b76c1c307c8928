using Aspose.Xps;

/// <summary>
/// Texts the library itself stamps on documents.
/// </summary>
internal static class Utilities
{
    /// <summary>
    /// The evaluation notice drawn on the pages of a document saved without a licence. The
    /// notice is the same for every document; the document is passed so the watermark is built
    /// for the document being saved.
    /// </summary>
    internal static string GetXpsDevelopersString(XpsDocument document)
    {
        if (document == null)
        {
            throw new System.ArgumentNullException("document");
        }

        return "Evaluation only. Created with an unlicensed copy of the XPS library.";
    }
}
