using System.Collections.Generic;

/// <summary>
/// Reads the kerning section of a metrics file. Its lines are the kerning pairs until a line that
/// starts with the track kerning keyword; that line and the ones after it are track kerning.
/// </summary>
internal sealed class NumberDataSectionHandler : SectionHandlerBase
{
    private static readonly string trackKeyword = StringTable.Lookup(-823272951);

    public NumberDataSectionHandler(DataBlock block, ReadCheckedBase parent)
        : base(block, parent, StringTable.Lookup(-823272862))
    {
    }

    private int TrackStart()
    {
        List<string> lines = GetLines();
        for (int i = 0; i < lines.Count; i++)
        {
            if (lines[i].StartsWith(trackKeyword, System.StringComparison.Ordinal))
            {
                return i;
            }
        }
        return lines.Count;
    }

    /// <summary>
    /// The kerning pair lines as string entries.
    /// </summary>
    public PageResources GetFirst()
    {
        return ToEntries(GetLines().GetRange(0, TrackStart()));
    }

    /// <summary>
    /// The track kerning lines, from the track kerning keyword line on, as string entries.
    /// </summary>
    public PageResources GetSecond()
    {
        int start = TrackStart();
        return ToEntries(GetLines().GetRange(start, GetLines().Count - start));
    }
}
