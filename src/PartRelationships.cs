using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The relationships of the package, or of one part, in the order they were added.
/// </summary>
internal sealed class PartRelationships : IEnumerable<bs>
{
    private readonly List<bs> items = new List<bs>();

    /// <summary>
    /// Adds a relationship of the given type to the target; external marks a target outside the
    /// package.
    /// </summary>
    internal bs eew(string relationshipType, string target, bool external)
    {
        bs relationship = new bs(relationshipType, target, external);
        items.Add(relationship);
        return relationship;
    }

    /// <summary>
    /// The first relationship of the given type, or null when there is none.
    /// </summary>
    internal bs eex(string relationshipType)
    {
        foreach (bs relationship in items)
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

    public IEnumerator<bs> GetEnumerator()
    {
        return items.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }
}
