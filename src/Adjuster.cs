/// <summary>
/// A colour transform: maps one colour to another and can copy itself.
/// </summary>
internal abstract class Adjuster
{
    /// <summary>
    /// Returns the transformed colour; the input is left as it is.
    /// </summary>
    public abstract Color2 ApplyTransform(Color2 color);

    /// <summary>
    /// A copy carrying the same settings as this transform.
    /// </summary>
    public abstract Adjuster Clone();
}
