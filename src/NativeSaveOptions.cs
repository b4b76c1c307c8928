/*
 * Holds the PDF writer's save settings as plain fields. Each setter stores its value without any
 * check, and each getter returns it unchanged. A field that is never set keeps its initializer, or
 * the type's default when it has none. The render flags are stored as a raw uint and typed only
 * when read.
 */
using Aspose.Rendering.Pdf;

/// <summary>
/// The PDF save options as the writer reads them, filled from the public options.
/// </summary>
internal sealed class NativeSaveOptions
{
    private int outlineTreeHeight;
    /// <summary>
    /// Starts at 1, not 0, so a fresh object reports one expansion level.
    /// </summary>
    private int outlineTreeExpansionLevel = 1;
    private PdfTextCompressionCore textCompression = PdfTextCompressionCore.Flate;
    /// <summary>
    /// No initializer, so this holds the enum's zero value until SetImageCompression is called.
    /// </summary>
    private PdfImageCompressionCore imageCompression;
    private int jpegQuality = 95;
    private PdfComplianceCore compliance;
    /// <summary>
    /// This field and the next two stay null until set, so their getters return null on a fresh
    /// object.
    /// </summary>
    private ImageEncodingSettings imageEncoding;
    private EncryptionInfo encryption;
    private SignatureInfo signature;
    /// <summary>
    /// Kept as a raw uint. GetRenderFlags casts it to RenderFlags, so bits with no named member
    /// pass through.
    /// </summary>
    private uint renderFlags;
    private bool embedFonts = true;

    internal NativeSaveOptions()
    {
    }

    internal void SetOutlineTreeHeight(int value)
    {
        outlineTreeHeight = value;
    }

    internal void SetOutlineTreeExpansionLevel(int value)
    {
        outlineTreeExpansionLevel = value;
    }

    internal void SetTextCompression(PdfTextCompressionCore value)
    {
        textCompression = value;
    }

    internal void SetImageCompression(PdfImageCompressionCore value)
    {
        imageCompression = value;
    }

    internal void SetJpegQuality(int value)
    {
        // There is no range check, so values outside 0 to 100 are stored as given.
        jpegQuality = value;
    }

    internal void SetCompliance(PdfComplianceCore value)
    {
        compliance = value;
    }

    internal void SetImageEncoding(ImageEncodingSettings value)
    {
        imageEncoding = value;
    }

    internal void SetEncryption(EncryptionInfo value)
    {
        encryption = value;
    }

    internal void SetSignature(SignatureInfo value)
    {
        signature = value;
    }

    /// <summary>
    /// Flags for the fonts the file embeds (see RenderFlags).
    /// </summary>
    internal void SetRenderFlags(uint value)
    {
        renderFlags = value;
    }

    internal void SetEmbedFonts(bool value)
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
    internal PdfTextCompressionCore GetTextCompression()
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
    internal PdfComplianceCore GetCompliance()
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
    internal RenderFlags GetRenderFlags()
    {
        // The cast keeps the stored bit pattern as it is.
        return (RenderFlags)renderFlags;
    }

    internal bool GetEmbedFonts()
    {
        return embedFonts;
    }
}
