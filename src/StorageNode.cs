using System;
using System.Collections.Generic;

/// <summary>
/// A storage of a compound file: its class id and its named children, each either a nested
/// storage or a stream, kept in the order they were added.
/// </summary>
internal sealed class StorageNode
{
    private readonly Guid classId;
    private readonly List<string> keys = new List<string>();
    private readonly List<object> values = new List<object>();

    public StorageNode(Guid classId)
    {
        this.classId = classId;
    }

    public Guid GetClassId()
    {
        return classId;
    }

    public void Add(string name, object value)
    {
        keys.Add(name);
        values.Add(value);
    }

    public int Count
    {
        get { return keys.Count; }
    }

    public IList<string> Keys
    {
        get { return keys; }
    }

    public IList<object> Values
    {
        get { return values; }
    }
}
