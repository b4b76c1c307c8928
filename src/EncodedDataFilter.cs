using System.IO;

/// <summary>
/// Filter for data that is already encoded (JPEG bytes for DCTDecode): the bytes pass through
/// unchanged and the dictionary names the filter.
/// </summary>
internal sealed class EncodedDataFilter : FilterDescriptor
{
    private readonly string filterName;

    internal EncodedDataFilter(string filterName)
    {
        this.filterName = filterName;
    }

    internal override Stream Wrap(Stream stream)
    {
        return new WriteOnlyStreamWrapper(stream);
    }

    internal override void WriteOptions(ContentWriter writer)
    {
        writer.WriteEntry("/Filter", filterName);
    }
}
