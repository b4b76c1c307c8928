/// <summary>
/// One font dictionary of a compact font: its top dictionary values and its private dictionary.
/// A CID-keyed font has several, selected per glyph.
/// </summary>
internal sealed class StyleDefinition
{
    private readonly CffTopDict top = new CffTopDict();
    private readonly CffPrivateDict privateDict = new CffPrivateDict();

    public CffTopDict GetTopDict()
    {
        return top;
    }

    public CffPrivateDict GetPrivateDict()
    {
        return privateDict;
    }
}
