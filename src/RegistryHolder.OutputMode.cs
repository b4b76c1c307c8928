internal sealed partial class RegistryHolder
{
    /// <summary>
    /// How font faults are treated: under Lenient a font directory skips fonts that fail to load;
    /// under Default glyph hinting faults are recorded as warnings.
    /// </summary>
    internal enum OutputMode
    {
        Default,
        Lenient
    }
}
