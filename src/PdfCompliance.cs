namespace Aspose.Xps
{
    /// <summary>
    /// PDF standard the saved file follows; members match the core compliance enum by name.
    /// </summary>
    internal enum PdfCompliance
    {
        Pdf15 = 0,
        PdfA1a = 1,
        PdfA1b = 2,
    }
}
