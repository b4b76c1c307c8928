/// <summary>
/// Base of the writers; PlainWriter takes it as it is.
/// </summary>
internal abstract class WriterBase
{
}
