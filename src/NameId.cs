/// <summary>
/// Name IDs of the naming table; other IDs read from a font keep their number.
/// </summary>
internal enum NameId
{
    FamilyName = 1,
    SubfamilyName = 2,
    UniqueId = 3,
    FullName = 4,
    Version = 5,
    PostScriptName = 6
}
