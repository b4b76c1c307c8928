using Aspose.Rendering.Pdf;

/// <summary>
/// The PDF save options as the writer reads them, filled from the public options.
/// </summary>
internal sealed class NativeSaveOptions
{
    private int outlineTreeHeight;
    private int outlineTreeExpansionLevel = 1;
    private PdfTextCompressionCore textCompression = PdfTextCompressionCore.Flate;
    private PdfImageCompressionCore imageCompression;
    private int jpegQuality = 95;
    private PdfComplianceCore compliance;
    private ImageEncodingSettings imageEncoding;
    private EncryptionInfo encryption;
    private SignatureInfo signature;
    private uint renderFlags;
    private bool embedFonts = true;

    internal NativeSaveOptions()
    {
    }

    internal void kfs(int value)
    {
        outlineTreeHeight = value;
    }

    internal void kft(int value)
    {
        outlineTreeExpansionLevel = value;
    }

    internal void kfs(PdfTextCompressionCore value)
    {
        textCompression = value;
    }

    internal void kfs(PdfImageCompressionCore value)
    {
        imageCompression = value;
    }

    internal void kfv(int value)
    {
        jpegQuality = value;
    }

    internal void kfs(PdfComplianceCore value)
    {
        compliance = value;
    }

    internal void kfs(ImageEncodingSettings value)
    {
        imageEncoding = value;
    }

    internal void kfs(EncryptionInfo value)
    {
        encryption = value;
    }

    internal void kfs(SignatureInfo value)
    {
        signature = value;
    }

    /// <summary>
    /// Flags for the fonts the file embeds (see RenderFlags).
    /// </summary>
    internal void kfs(uint value)
    {
        renderFlags = value;
    }

    internal void kfv(bool value)
    {
        embedFonts = value;
    }

    internal int GetOutlineTreeHeight()
    {
        return outlineTreeHeight;
    }

    internal int GetOutlineTreeExpansionLevel()
    {
        return outlineTreeExpansionLevel;
    }

    /// <summary>
    /// The text compression.
    /// </summary>
    internal PdfTextCompressionCore rij()
    {
        return textCompression;
    }

    internal PdfImageCompressionCore GetImageCompression()
    {
        return imageCompression;
    }

    internal int GetJpegQuality()
    {
        return jpegQuality;
    }

    /// <summary>
    /// The compliance level.
    /// </summary>
    internal PdfComplianceCore rim()
    {
        return compliance;
    }

    internal ImageEncodingSettings GetImageEncoding()
    {
        return imageEncoding;
    }

    internal EncryptionInfo GetEncryption()
    {
        return encryption;
    }

    internal SignatureInfo GetSignature()
    {
        return signature;
    }

    /// <summary>
    /// The flags for embedded fonts.
    /// </summary>
    internal RenderFlags ris()
    {
        return (RenderFlags)renderFlags;
    }

    internal bool GetEmbedFonts()
    {
        return embedFonts;
    }
}
