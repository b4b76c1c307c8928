/// <summary>
/// Resolver whose ResolveName ignores its source and always returns string.Empty.
/// </summary>
internal sealed class EmptyNameResolver : NameResolverBase
{
	public EmptyNameResolver() : base()
	{
	}

	public string ResolveName(ReadCheckedBase source)
	{
		return string.Empty;
	}
}
