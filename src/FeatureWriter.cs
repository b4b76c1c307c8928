/// <summary>
/// Applies the features of one layout table to glyph runs: each lookup a feature lists runs over
/// the whole run, in the order the feature lists them.
/// </summary>
internal sealed class FeatureWriter : IGlyphWriter
{
    private RecordTable features;

    private LayoutState state;

    private IFinderFactory factory;

    internal FeatureWriter(RecordTable features, LayoutState state, IFinderFactory factory)
    {
        this.features = features;
        this.state = state;
        this.factory = factory;
    }

    /// <summary>
    /// Applies the feature at index code of the feature list, as a language system lists it.
    /// </summary>
    public void Write(int code, GlyphRun run)
    {
        Apply(features[code], run);
    }

    /// <summary>
    /// Applies the first feature tagged text; a tag the list does not hold changes nothing.
    /// </summary>
    public void Write(string text, GlyphRun run)
    {
        GlyphIndexTable feature = features.FindRecord(text);
        if (feature != null)
        {
            Apply(feature, run);
        }
    }

    private void Apply(GlyphIndexTable feature, GlyphRun run)
    {
        foreach (ushort lookup in feature.ToIndexArray())
        {
            factory.CreateFinder(state, lookup).TryMatch(run);
        }
    }
}
