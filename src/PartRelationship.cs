/// <summary>
/// A relationship of a package or of one of its parts: its type and the part (or external
/// address) it points to.
/// </summary>
internal sealed class PartRelationship
{
    private readonly string relationshipType;
    private readonly string target;
    private readonly bool external;

    internal PartRelationship(string relationshipType, string target, bool external)
    {
        this.relationshipType = relationshipType;
        this.target = target;
        this.external = external;
    }

    internal string GetRelationshipType()
    {
        return relationshipType;
    }

    /// <summary>
    /// The target, as written in the relationship.
    /// </summary>
    internal string GetTarget()
    {
        return target;
    }

    /// <summary>
    /// True when the target lies outside the package.
    /// </summary>
    internal bool IsExternal()
    {
        return external;
    }
}
