/// <summary>
/// Resolves the colours a run is drawn with from its formatting.
/// </summary>
internal interface IRunColorResolver
{
    /// <summary>
    /// The fill colour of the run.
    /// </summary>
    Color2 ResolveStyle(RunProperties run);

    /// <summary>
    /// The outline colour of the run.
    /// </summary>
    Color2 ResolveParentStyle(RunProperties run);
}
