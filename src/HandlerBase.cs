/// <summary>
/// Base of the handlers; DefaultHandler takes it as it is.
/// </summary>
internal abstract class HandlerBase
{
}
