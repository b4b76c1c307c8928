/// <summary>
/// Details value of a resource entry, created empty on first use.
/// </summary>
internal sealed class BaseValue
{
}
