/// <summary>
/// Output kind a render pass compresses for.
/// </summary>
internal enum SaveFlag
{
    None,
    Pdf,
}
