/// <summary>
/// How the letters of a run are capitalised when drawn.
/// </summary>
internal enum CapitalizationStyle
{
    None = 0,
    Small = 1,
    All = 2,
}
