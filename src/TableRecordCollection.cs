using System;
using System.Collections.Generic;

/// <summary>
/// Records keyed by name and kept in ordinal order, the order a font's table directory is sorted
/// in.
/// </summary>
internal sealed class TableRecordCollection<T> : SortedList<string, T>
{
    public TableRecordCollection()
        : base(StringComparer.Ordinal)
    {
    }
}
