/// <summary>
/// An item of the flow that is not content: it is never placed in a container, and meeting it
/// ends the container being filled.
/// </summary>
internal abstract class Leaf : Element2
{
}
