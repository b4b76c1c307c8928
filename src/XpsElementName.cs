/// <summary>
/// Markup names of the elements the model reads.
/// </summary>
internal static class XpsElementName
{
    internal static readonly string MatrixTransform = StringTable.Lookup(-823205819);
}
