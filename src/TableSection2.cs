using System.Collections.Generic;

/// <summary>
/// The script list of a layout table: (4-character tag, 16-bit offset) pairs, each offset relative
/// to the list's start and pointing at a script with a default language system and tagged ones.
/// </summary>
internal sealed class TableSection2 : BinaryRecord
{
    private readonly Dictionary<string, ScriptRecord> scripts = new Dictionary<string, ScriptRecord>();

    internal TableSection2(long offset) : base(offset)
    {
    }

    internal override void ReadBody(BinaryInput input)
    {
        input.Seek((long)offset);
        // All pairs are read first, because reading each script moves the input away.
        Dictionary<string, long> pairs = BinaryRecord.ReadPairs(input.ReadUInt16(), input);
        foreach (KeyValuePair<string, long> pair in pairs)
        {
            scripts.Add(pair.Key, ReadScript(offset + pair.Value, input));
        }
    }

    /// <summary>
    /// A script table: the offset of its default language system (0 when it has none), then the
    /// tagged language systems, all offsets relative to the script table.
    /// </summary>
    private static ScriptRecord ReadScript(long scriptOffset, BinaryInput input)
    {
        input.Seek(scriptOffset);
        int defaultOffset = input.ReadUInt16();
        Dictionary<string, long> languages = BinaryRecord.ReadPairs(input.ReadUInt16(), input);
        ScriptRecord script = new ScriptRecord();
        if (defaultOffset != 0)
        {
            script.Default = BinaryRecord.ReadRecord<GlyphSet>(new GlyphSet(scriptOffset + defaultOffset), input);
        }
        foreach (KeyValuePair<string, long> language in languages)
        {
            script.Languages.Add(language.Key, BinaryRecord.ReadRecord<GlyphSet>(new GlyphSet(scriptOffset + language.Value), input));
        }
        return script;
    }

    private sealed class ScriptRecord
    {
        public GlyphSet Default;

        public Dictionary<string, GlyphSet> Languages = new Dictionary<string, GlyphSet>();
    }
}
