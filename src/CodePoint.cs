/// <summary>
/// Identifies a glyph of a font, by number or by name. Glyph ids are used as keys, so each kind
/// defines its own value equality.
/// </summary>
internal abstract class CodePoint
{
    public abstract override bool Equals(object obj);

    public abstract override int GetHashCode();

    public abstract override string ToString();
}
