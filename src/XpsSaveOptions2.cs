/*
 * A plain set of save settings on top of the base SaveOptions, where each setter stores its value
 * without checks. Font embedding, image optimisation and caching start on and dpi starts at 100.
 * Flatten starts off, page indexes null and compression at the SaveFlag default.
 */
using System.Drawing.Imaging;

internal sealed class XpsSaveOptions2 : Aspose.Xps.SaveOptions
{
    private SaveFlag compression;
    private bool flatten;
    private int[] pageIndexes;
    private bool embedFonts = true;
    private bool optimizeImages = true;
    private int dpi = 100;
    private bool enableCache = true;

    public XpsSaveOptions2()
    {
        // The export format is set at construction to ExportFormat.Aps through the base SetFormat.
        SetFormat(ExportFormat.Aps);
    }

    public SaveFlag GetCompression()
    {
        return compression;
    }

    public void SetCompression(SaveFlag value)
    {
        compression = value;
    }

    public bool GetFlatten()
    {
        return flatten;
    }

    public void SetFlatten(bool value)
    {
        flatten = value;
    }

    public int[] GetPageIndexes()
    {
        return pageIndexes;
    }

    public void SetPageIndexes(int[] value)
    {
        // The array is stored by reference, so later changes the caller makes to it show through
        // GetPageIndexes.
        pageIndexes = value;
    }

    public bool GetEmbedFonts()
    {
        return embedFonts;
    }

    public void SetEmbedFonts(bool value)
    {
        embedFonts = value;
    }

    public bool GetOptimizeImages()
    {
        return optimizeImages;
    }

    public void SetOptimizeImages(bool value)
    {
        optimizeImages = value;
    }

    public int GetDpi()
    {
        return dpi;
    }

    public void SetDpi(int value)
    {
        dpi = value;
    }

    public bool GetEnableCache()
    {
        return enableCache;
    }

    public void SetEnableCache(bool value)
    {
        enableCache = value;
    }
}
