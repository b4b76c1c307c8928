/// <summary>
/// Finds which of the scripts the shaper reorders a text is written in.
/// </summary>
internal static class ScriptDetector
{
    internal enum Script
    {
        Unknown,
        Devanagari,
        Telugu
    }

    private const char DevanagariFirst = '\u0900';

    private const char DevanagariLast = '\u097F';

    private const char TeluguFirst = '\u0C00';

    private const char TeluguLast = '\u0C7F';

    /// <summary>
    /// The first character of text that belongs to a known script block decides the script;
    /// characters of other blocks (spaces, digits, joiners) are passed over. A text with none gives
    /// Unknown, as does a missing font, which has nothing to shape with.
    /// </summary>
    internal static ScriptDetector.Script Detect(FontFile2 font, string text)
    {
        if (font == null || text == null)
        {
            return ScriptDetector.Script.Unknown;
        }

        foreach (char c in text)
        {
            if (c >= DevanagariFirst && c <= DevanagariLast)
            {
                return ScriptDetector.Script.Devanagari;
            }

            if (c >= TeluguFirst && c <= TeluguLast)
            {
                return ScriptDetector.Script.Telugu;
            }
        }

        return ScriptDetector.Script.Unknown;
    }
}
