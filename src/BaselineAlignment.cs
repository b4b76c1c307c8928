/// <summary>
/// How the characters of different sizes on a line are lined up vertically.
/// </summary>
internal enum BaselineAlignment
{
    /// <summary>
    /// Every character stands on the common baseline.
    /// </summary>
    Baseline = 0,
}
