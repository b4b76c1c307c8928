/// <summary>
/// Base for the objects that give a reader a name to add to its error messages.
/// </summary>
internal abstract class NameResolverBase
{
    protected NameResolverBase()
    {
    }
}
