/// <summary>
/// A lookup subtable of a format this library does not read (e.g. a single substitution by glyph
/// delta). It keeps only its format, so the lookup's builder can report the subtable instead of
/// passing over it.
/// </summary>
internal sealed class UnsupportedSubtable : ShapeElement
{
    internal UnsupportedSubtable(long offset) : base(offset, 0)
    {
    }

    internal override string Describe()
    {
        return GetType().Name;
    }

    /// <summary>
    /// The format word opens every subtable.
    /// </summary>
    internal override void ReadBody(BinaryInput input)
    {
        input.Seek((long)offset);
        kind = input.ReadUInt16();
    }
}
