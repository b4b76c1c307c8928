/// <summary>
/// Maps between the characters of a symbol font and the private-use codes they are stored at
/// (U+F000 plus the character code) in a symbol character map.
/// </summary>
internal static class SymbolCharMapper
{
    /// <summary>
    /// True for a code in the symbol range U+F000 to U+F0FF.
    /// </summary>
    public static bool IsSymbolCode(char character)
    {
        return character >= '\uF000' && character <= '\uF0FF';
    }

    /// <summary>
    /// The one-byte character a symbol-range code stands for: U+F041 gives 'A'.
    /// </summary>
    public static char FromSymbolCode(char character)
    {
        return (char)(character - 0xF000);
    }

    /// <summary>
    /// The symbol-range code of a one-byte character: 'A' gives U+F041. Characters above U+00FF
    /// have none and are returned unchanged.
    /// </summary>
    public static char ToSymbolCode(char character)
    {
        if (character > '\u00FF')
        {
            return character;
        }
        return (char)(0xF000 + character);
    }
}
