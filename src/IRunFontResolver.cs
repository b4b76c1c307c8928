/// <summary>
/// Finds the font a run is set in.
/// </summary>
internal interface IRunFontResolver
{
    /// <summary>
    /// The font and size named by the run's formatting, or null when none is found.
    /// </summary>
    FontInfo mjr(RunProperties run);
}
