using System.Globalization;

/// <summary>
/// Reads the numbers of font programs and metrics files, which are written with a point as the
/// decimal separator whatever the culture.
/// </summary>
internal static class NumberParser
{
    /// <summary>
    /// The text without surrounding white space.
    /// </summary>
    public static string Normalize(string text)
    {
        return text.Trim();
    }

    /// <summary>
    /// Throws FormatException when the text is not a number.
    /// </summary>
    public static double Parse(string text)
    {
        return double.Parse(Normalize(text), NumberStyles.Float, CultureInfo.InvariantCulture);
    }
}
