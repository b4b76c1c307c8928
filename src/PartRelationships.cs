using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The relationships of the package, or of one part, in the order they were added.
/// </summary>
internal sealed class PartRelationships : IEnumerable<PartRelationship>
{
    private readonly List<PartRelationship> items = new List<PartRelationship>();

    /// <summary>
    /// Adds a relationship of the given type to the target; external marks a target outside the
    /// package.
    /// </summary>
    internal PartRelationship Add(string relationshipType, string target, bool external)
    {
        PartRelationship relationship = new PartRelationship(relationshipType, target, external);
        items.Add(relationship);
        return relationship;
    }

    /// <summary>
    /// The first relationship of the given type, or null when there is none.
    /// </summary>
    internal PartRelationship FindByType(string relationshipType)
    {
        foreach (PartRelationship relationship in items)
        {
            if (relationship.GetRelationshipType() == relationshipType)
            {
                return relationship;
            }
        }
        return null;
    }

    internal int Count
    {
        get { return items.Count; }
    }

    public IEnumerator<PartRelationship> GetEnumerator()
    {
        return items.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }
}
