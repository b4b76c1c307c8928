/// <summary>
/// Object type byte of a compound file directory entry.
/// </summary>
internal enum EntryKind : byte
{
    Empty = 0,
    Storage = 1,
    Stream = 2,
    Root = 5
}
