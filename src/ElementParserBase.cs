/// <summary>
/// Common base of the token element parsers; it holds no state of its own.
/// </summary>
internal abstract class ElementParserBase
{
}
