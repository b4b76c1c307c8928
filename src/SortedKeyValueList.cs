using System.Collections.Generic;

/// <summary>
/// Integer pairs kept sorted by key, read by position.
/// </summary>
internal sealed class SortedKeyValueList : SortedList<int, int>
{
    internal int GetCount()
    {
        return Count;
    }

    internal int GetKeyAt(int index)
    {
        return Keys[index];
    }

    internal int GetValueAt(int index)
    {
        return Values[index];
    }
}
