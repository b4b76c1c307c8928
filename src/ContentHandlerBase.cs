/// <summary>
/// Base of the font a run names for one script slot (Latin, East Asian, symbol, complex script).
/// </summary>
internal abstract class ContentHandlerBase
{
}
