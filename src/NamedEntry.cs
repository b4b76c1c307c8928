/// <summary>
/// A name and the text it stands for, as kept in a NamedEntryRegistry under its key.
/// </summary>
internal sealed class NamedEntry
{
	private readonly string key;
	private readonly string value;

	public NamedEntry(string key, string value)
	{
		this.key = key;
		this.value = value;
	}

	public string GetKey()
	{
		return key;
	}

	public string GetValue()
	{
		return value;
	}
}
