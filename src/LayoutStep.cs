/// <summary>
/// One step produced by laying out a run, such as a measured glyph.
/// </summary>
internal interface LayoutStep
{
    StepKind GetKind();
}
