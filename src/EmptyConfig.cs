internal sealed class EmptyConfig
{
	/// <summary>
	/// Initializes a new instance of the <see cref="EmptyConfig"/> class.
	/// </summary>
	public EmptyConfig()
	{
	}
}
