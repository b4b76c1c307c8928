/*
 * Keeps named values in insertion order and matches names by ordinal comparison that ignores case.
 * Set, and the indexer's setter through it, changes an existing entry in place and appends only
 * unknown names, so a name appears at most once. Reading a missing name through the indexer throws
 * IndexOutOfRangeException, while Remove ignores a missing name.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

internal sealed class HeaderCollection : IEnumerable<NamedValue>, System.Collections.IEnumerable
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private ContentNode owner;

	private List<NamedValue> entries;

	public HeaderCollection(ContentNode owner)
	{
		this.owner = owner;
		this.entries = new List<NamedValue>();
	}

	public bool Contains(string name)
	{
		return this.IndexOf(name) != -1;
	}

	public void Set(string name, string value)
	{
		int index = this.IndexOf(name);
		if (index == -1)
		{
			this.entries.Add(new NamedValue(name, value));
			return;
		}
		// Changing the value in place keeps the entry at its position in the enumeration order.
		this.entries[index].SetValue(value);
	}

	public string this[string name]
	{
		get
		{
			int index = this.IndexOf(name);
			if (index == -1)
			{
				throw new IndexOutOfRangeException(name);
			}
			return this.entries[index].GetValue();
		}
		set
		{
			this.Set(name, value);
		}
	}

	public void Remove(string name)
	{
		int index = this.IndexOf(name);
		if (index != -1)
		{
			this.entries.RemoveAt(index);
		}
	}

	public int GetCount()
	{
		return this.entries.Count;
	}

	public IEnumerator<NamedValue> GetEnumerator()
	{
		return this.entries.GetEnumerator();
	}

	System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
	{
		return this.GetEnumerator();
	}

	private int IndexOf(string name)
	{
		int count = this.GetCount();
		for (int i = 0; i < count; i++)
		{
			// A linear scan that returns the first match, so "Content-Type" and "content-type"
			// find the same entry.
			if (this.entries[i].GetKey().Equals(name, StringComparison.OrdinalIgnoreCase))
			{
				return i;
			}
		}
		return -1;
	}
}
