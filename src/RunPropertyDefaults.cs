using Aspose.Xps;

/// <summary>
/// Default run properties shared through a single static instance. Every value-typed property
/// has a value here, so the casts in RunProperties' getters find one.
/// </summary>
internal sealed class RunPropertyDefaults : PropertyBag
{
    public RunPropertyDefaults()
    {
        SetValue(RunProperty.Bold, false);
        SetValue(RunProperty.Baseline, new FixedDecimal());
        SetValue(RunProperty.Capitalization, CapitalizationStyle.None);
        SetValue(RunProperty.IsDirty, false);
        SetValue(RunProperty.HasSpellingError, false);
        SetValue(RunProperty.Italics, false);
        SetValue(RunProperty.Kerning, new PointLength());
        SetValue(RunProperty.Kumimoji, false);
        SetValue(RunProperty.NoProofing, false);
        SetValue(RunProperty.NormalizeHeights, false);
        SetValue(RunProperty.SmartTagsClean, false);
        SetValue(RunProperty.SmartTagID, 0);
        SetValue(RunProperty.Spacing, new PointLength());
        SetValue(RunProperty.Strikethrough, EmphasisLevel.No);
        // 18 points, the size a run has when it names none.
        SetValue(RunProperty.FontSize, new PointLength(18));
        SetValue(RunProperty.Underline, UnderlineStyle.None);
        SetValue(RunProperty.Outline, new RunOutline(null));
        SetValue(RunProperty.LatinFont, new RecordDefaults());
        SetValue(RunProperty.EastAsianFont, new EmptyHandler());
        SetValue(RunProperty.SymbolFont, new RunSymbolFont());
        SetValue(RunProperty.ComplexScriptFont, new ComplexScriptRunFont());
    }

    /// <summary>
    /// Built once at type initialisation; callers share it, so editing it changes the defaults for
    /// everyone.
    /// </summary>
    private static readonly RunPropertyDefaults instance = new RunPropertyDefaults();

    public static RunPropertyDefaults GetInstance()
    {
        return instance;
    }
}
