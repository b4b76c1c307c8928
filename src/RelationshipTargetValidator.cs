using System;

/// <summary>
/// Checks a saved package before it is written out.
/// </summary>
internal static class RelationshipTargetValidator
{
    /// <summary>
    /// Every relationship inside the package, of the package itself and of each part, must point
    /// to a part the package holds; external targets are accepted only when allowed.
    /// </summary>
    internal static void Validate(PackageSource package, bool allowExternal)
    {
        Check(package, package.GetPackageRelationships(), allowExternal);
        foreach (TicketOptions part in package.GetParts())
        {
            Check(package, part.GetRelationships(), allowExternal);
        }
    }

    private static void Check(PackageSource package, PartRelationships relationships, bool allowExternal)
    {
        foreach (PartRelationship relationship in relationships)
        {
            if (relationship.IsExternal())
            {
                if (!allowExternal)
                {
                    throw new InvalidOperationException("The package relates to an external target: " + relationship.GetTarget());
                }

                continue;
            }

            if (!Holds(package, relationship.GetTarget()))
            {
                throw new InvalidOperationException("The package relates to a part it does not hold: " + relationship.GetTarget());
            }
        }
    }

    private static bool Holds(PackageSource package, string target)
    {
        string name = DashArrayFormatter.Normalize(target).TrimStart('/');
        foreach (TicketOptions part in package.GetParts())
        {
            if (string.Equals(DashArrayFormatter.Normalize(part.GetName()).TrimStart('/'), name, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
        }

        return false;
    }
}
