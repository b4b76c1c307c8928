using System.Collections.Generic;

/// <summary>
/// The entries of a parsed section, in the order they were read. Keys may repeat.
/// </summary>
internal sealed class PageResources
{
    private readonly List<PdfDictionary> entries = new List<PdfDictionary>();

    public PageResources()
    {
    }

    public List<PdfDictionary> GetEntries()
    {
        return entries;
    }
}
