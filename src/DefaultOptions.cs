/// <summary>
/// Empty type with only a public parameterless constructor and no fields.
/// </summary>
internal sealed class DefaultOptions
{
    public DefaultOptions()
    {
    }
}
