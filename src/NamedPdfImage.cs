/// <summary>
/// An image placed through the page resources: the image object and the name it is drawn by.
/// </summary>
internal sealed class NamedPdfImage
{
    private readonly PdfImage image;
    private readonly string name;

    internal NamedPdfImage(PdfImage image, string name)
    {
        this.image = image;
        this.name = name;
    }

    internal PdfImage GetImage()
    {
        return image;
    }

    /// <summary>
    /// The resource name.
    /// </summary>
    internal string GetResourceName()
    {
        return name;
    }
}
