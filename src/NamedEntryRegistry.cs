/*
 * Stores named entries by key. GetName and Lookup both return the entry's value, or null for an
 * unknown key, and Register throws on a duplicate key through Dictionary.Add.
 */
using System.Collections.Generic;

internal sealed class NamedEntryRegistry
{
	private Dictionary<string, NamedEntry> entries = new Dictionary<string, NamedEntry>();

	public NamedEntryRegistry()
	{
	}

	public int GetCount()
	{
		return entries.Count;
	}

	public string GetName(string key)
	{
		if (entries.ContainsKey(key))
		{
			return entries[key].GetValue();
		}
		return null;
	}

	public void Register(NamedEntry entry)
	{
		entries.Add(entry.GetKey(), entry);
	}

	public string Lookup(string key)
	{
		if (entries.ContainsKey(key))
		{
			return entries[key].GetValue();
		}
		return null;
	}

	public bool Contains(string key)
	{
		return entries.ContainsKey(key);
	}
}
