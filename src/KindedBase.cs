/// <summary>
/// Passes construction to its base and always reports PdfObjectKind.fftMicrosoft as its category.
/// </summary>
internal class KindedBase : ContentStreamBuilder
{
    internal KindedBase(DocumentContext3 paramDirEntry) :
        base(paramDirEntry)
    {}

    internal override PdfObjectKind GetCategory()
    {
        return PdfObjectKind.fftMicrosoft;
    }
}
