/// <summary>
/// Wraps a mutable name string. Equality, the hash code and ToString all follow that name, so two
/// tokens with the same name compare equal.
/// </summary>
internal sealed class NamedToken : CodePoint
{
    private string name;

    public NamedToken(string name)
    {
        this.name = name;
    }

    /// <summary>
    /// A single shared instance: because SetName mutates it, renaming Default changes it for every
    /// holder.
    /// </summary>
    public static NamedToken Default = new NamedToken("");

    public string GetName()
    {
        return name;
    }

    public void SetName(string value)
    {
        name = value;
    }

    public override string ToString()
    {
        return name;
    }

    public override bool Equals(object obj)
    {
        NamedToken other = obj as NamedToken;
        // The cast to object makes the null test a reference check.
        return (object)other != null && name == other.name;
    }

    public override int GetHashCode()
    {
        return name.GetHashCode();
    }
}
