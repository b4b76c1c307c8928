using System.Globalization;

/// <summary>
/// A graphics state parameter entry of the page resources, carrying the fill and stroke alpha.
/// </summary>
internal sealed class ShadingPattern
{
    private readonly string name;
    private float fillAlpha = 1f;
    private float strokeAlpha = 1f;

    internal ShadingPattern(int index)
    {
        name = "/GS" + index.ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// The resource name, with its slash.
    /// </summary>
    internal string GetName()
    {
        return name;
    }

    internal void SetFillAlpha(float value)
    {
        fillAlpha = value;
    }

    internal void SetStrokeAlpha(float value)
    {
        strokeAlpha = value;
    }

    /// <summary>
    /// Writes the entry as a direct dictionary under its name.
    /// </summary>
    internal void WriteTo(NumberFormatter writer)
    {
        writer.WriteToken(name);
        writer.BeginDictionary();
        writer.WriteEntry("/Type", "/ExtGState", false);
        writer.WriteNumberEntry("/ca", fillAlpha);
        writer.WriteNumberEntry("/CA", strokeAlpha);
        writer.EndDictionary();
    }
}
