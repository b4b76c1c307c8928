/// <summary>
/// Identifies a glyph of a font, by number or by name. Glyph ids are used as keys and compared with ==,
/// so each kind defines its own value equality.
/// </summary>
internal abstract class CodePoint
{
    public abstract override bool Equals(object obj);

    public abstract override int GetHashCode();

    public abstract override string ToString();

    public static bool operator ==(CodePoint left, CodePoint right)
    {
        return ReferenceEquals(left, right) || (!ReferenceEquals(left, null) && left.Equals(right));
    }

    public static bool operator !=(CodePoint left, CodePoint right)
    {
        return !(left == right);
    }
}
