/// <summary>
/// An item of the flow that is laid out into containers one after another: content to place, or
/// a mark that steers the flow.
/// </summary>
internal abstract class Element2
{
}
