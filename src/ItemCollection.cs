using System.Collections.Generic;

/// <summary>
/// Holds form items.
/// </summary>
internal sealed class ItemCollection
{
    // Item store.
    private readonly List<FormItem> items = new List<FormItem>();

    // Accessor.
    public FormItem this[int i]
    {
        get { return items[i]; }
        set { items[i] = value; }
    }

    // Count of items.
    public int GetCount()
    {
        return items.Count;
    }

    // Adds a new item to the storage.
    public void AddItem(FormItem item)
    {
        items.Add(item);
    }

    // Returns the item with the specified identifier.
    public FormItem FindByIdentifier(int i)
    {
        for (int index = 0; index < items.Count; index++)
        {
            // This returns the first match; duplicate identifiers after it are never returned.
            if (this[index].Identifier == i)
            {
                return this[index];
            }
        }
        return null;
    }

    // Returns the item with the specified name.
    public FormItem FindByName(string name)
    {
        for (int index = 0; index < items.Count; index++)
        {
            // Names are compared with ordinal string equality, and a null name matches only a null
            // name.
            if (this[index].Name == name)
            {
                return this[index];
            }
        }
        return null;
    }

    // Determines whether the storage contains any matching item.
    public bool HasMatches()
    {
        for (int index = 0; index < items.Count; index++)
        {
            if (this[index].IsMatched())
            {
                return true;
            }
        }
        return false;
    }

    // Determines the number of matching items stored in the storage.
    public int CountMatches()
    {
        int count = 0;
        for (int index = 0; index < items.Count; index++)
        {
            if (this[index].IsMatched())
            {
                count++;
            }
        }
        return count;
    }
}
