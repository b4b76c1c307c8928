/// <summary>
/// A glyph class table: format 1 gives classes to a run of consecutive glyphs from a start glyph,
/// format 2 gives one class to each range of glyphs. A glyph the table does not list has class 0.
/// </summary>
internal sealed class DataBlock2 : BinaryRecord
{
    private readonly System.Collections.Generic.Dictionary<CodePoint, int> classes = new System.Collections.Generic.Dictionary<CodePoint, int>();

    /// <summary>
    /// The table starts relativeOffset bytes after baseOffset; a relative offset of 0 is refused.
    /// </summary>
    internal DataBlock2(long baseOffset, long relativeOffset) : base(baseOffset, relativeOffset)
    {
    }

    /// <summary>
    /// A table that is not read, for a subtable that has none: every glyph is in class 0.
    /// </summary>
    internal DataBlock2(long offset) : base(offset)
    {
    }

    public int Map(CodePoint glyph)
    {
        int value;
        if (classes.TryGetValue(glyph, out value))
        {
            return value;
        }
        return 0;
    }

    /// <summary>
    /// A format other than 1 or 2 lists no glyph, so every glyph keeps class 0.
    /// </summary>
    internal override void ReadBody(BinaryInput input)
    {
        input.Seek((long)offset);
        int format = input.ReadUInt16();
        if (format == 1)
        {
            int startGlyph = input.ReadUInt16();
            int count = input.ReadUInt16();
            for (int i = 0; i < count; i++)
            {
                classes[new CodePointRange(startGlyph + i)] = input.ReadUInt16();
            }
        }
        else if (format == 2)
        {
            int rangeCount = input.ReadUInt16();
            for (int i = 0; i < rangeCount; i++)
            {
                int start = input.ReadUInt16();
                int end = input.ReadUInt16();
                int value = input.ReadUInt16();
                for (int glyph = start; glyph <= end; glyph++)
                {
                    classes[new CodePointRange(glyph)] = value;
                }
            }
        }
    }
}
