/// <summary>
/// WriterBase subclass that adds no members; its constructor only calls the base constructor.
/// </summary>
internal sealed class PlainWriter : WriterBase
{
	public PlainWriter() : base()
	{
	}
}
