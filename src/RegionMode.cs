/// <summary>
/// How a new clipping region is combined with the current one, numbered as in enhanced metafiles:
/// intersected (And), united (Or), either but not both (Xor), the current minus the new (Diff), or
/// the new region alone (Copy).
/// </summary>
internal enum RegionMode
{
    And = 1,
    Or = 2,
    Xor = 3,
    Diff = 4,
    Copy = 5,
}
