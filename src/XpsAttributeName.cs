/// <summary>
/// Markup names the model reads or writes that no hidden-string id of the first commit names: they
/// are spelt here as the XPS format names them. Every other name goes through StringTable.
/// </summary>
internal static class XpsAttributeName
{
    internal const string Matrix = "Matrix";
    internal const string Visual = "Visual";
    internal const string OpacityMask = "OpacityMask";
}
