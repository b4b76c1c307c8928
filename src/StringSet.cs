/*
 * A string set built on Dictionary that stores each item as its own value, plus a modified flag
 * that callers raise and clear themselves.
 */
using System.Collections.Generic;

internal sealed class StringSet : Dictionary<string, string>
{
    private bool modified;

    public StringSet()
        : base()
    {
    }

    public void AddItem(string item)
    {
        // Dictionary.Add throws ArgumentException for a duplicate and ArgumentNullException for
        // null. AddItem and RemoveItem leave the modified flag alone.
        Add(item, item);
    }

    public void RemoveItem(string key)
    {
        Remove(key);
    }

    public bool ContainsItem(string key)
    {
        return ContainsKey(key);
    }

    public int GetCount()
    {
        return Keys.Count;
    }

    public bool IsModified()
    {
        return modified;
    }

    internal void ClearModified()
    {
        modified = false;
    }

    internal void MarkModified()
    {
        modified = true;
    }
}
