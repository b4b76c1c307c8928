/// <summary>
/// Ends the container being filled; the flow goes on in the next container.
/// </summary>
internal sealed class EndMarker : Leaf
{
}
