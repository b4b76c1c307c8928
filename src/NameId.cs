/// <summary>
/// Name IDs of the naming table; other IDs read from a font keep their number.
/// </summary>
internal enum NameId
{
    FamilyName = 1,
    SubfamilyName = 2,
    FullName = 4,
    PostScriptName = 6
}
