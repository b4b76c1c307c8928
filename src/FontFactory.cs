using System.Drawing;

/// <summary>
/// Makes GDI+ fonts for run fonts.
/// </summary>
internal static class FontFactory
{
    /// <summary>
    /// A point-sized font of the family, size and style; the resources own it and dispose it.
    /// </summary>
    public static Font CreateFont(FontInfo info, FontResources resources)
    {
        Font font = new Font(info.GetFamilyName(), info.GetSize(), info.GetStyle(), GraphicsUnit.Point);
        resources.Add(font);
        return font;
    }
}
