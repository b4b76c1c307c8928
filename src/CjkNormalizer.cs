/// <summary>
/// Folds the width and case variants of characters so that names typed with full-width letters
/// compare equal to their ASCII spelling.
/// </summary>
internal static class CjkNormalizer
{
    /// <summary>
    /// Full-width forms U+FF01 to U+FF5E become the ASCII characters U+0021 to U+007E and the
    /// ideographic space becomes a space; other characters are returned unchanged.
    /// </summary>
    public static char NormalizeWidth(char character)
    {
        if (character >= '\uFF01' && character <= '\uFF5E')
        {
            return (char)(character - 0xFEE0);
        }
        if (character == '\u3000')
        {
            return ' ';
        }
        return character;
    }

    public static char ToUpper(char character)
    {
        return char.ToUpperInvariant(character);
    }
}
