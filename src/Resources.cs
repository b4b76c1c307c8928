/// <summary>
/// Message texts, each named after its text.
/// </summary>
internal static class Resources
{
    internal const string TheElement0HaveNotAChild1 = "The element {0} has no child {1}.";
}
