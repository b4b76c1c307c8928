/// <summary>
/// Package-level relationships of a saved XPS package.
/// </summary>
internal static class PackageRelationshipWriter
{
    /// <summary>
    /// Relates the package to its fixed document sequence part, the part a reader starts from.
    /// </summary>
    internal static void AddDocumentSequenceRelationship(PackageSource package, bool external)
    {
        TicketOptions sequence = null;
        foreach (TicketOptions part in package.GetParts())
        {
            if (part.GetName().TrimStart('/') == StringTable.Lookup(-823222267).TrimStart('/'))
            {
                sequence = part;
            }
        }

        if (sequence == null)
        {
            throw new System.InvalidOperationException("The package has no fixed document sequence part.");
        }

        if (package.GetPackageRelationships().FindByType(StringTable.Lookup(-823221938)) != null)
        {
            return;
        }

        package.GetPackageRelationships().Add(StringTable.Lookup(-823221938), sequence.GetName(), external);
    }
}
