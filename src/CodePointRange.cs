/// <summary>
/// Identifies a glyph of a font by its number. Two ids are equal when their numbers are.
/// </summary>
internal sealed class CodePointRange : CodePoint
{
    /// <summary>
    /// Glyph 0, the font's missing-glyph symbol.
    /// </summary>
    public static readonly CodePointRange MissingGlyph = new CodePointRange(0);

    private readonly int value;

    public CodePointRange(long value)
    {
        this.value = (int)value;
    }

    public int Value()
    {
        return value;
    }

    public int ljf()
    {
        return value;
    }

    public override bool Equals(object obj)
    {
        CodePointRange other = obj as CodePointRange;
        return (object)other != null && value == other.value;
    }

    public override int GetHashCode()
    {
        return value;
    }

    public override string ToString()
    {
        return value.ToString();
    }
}
