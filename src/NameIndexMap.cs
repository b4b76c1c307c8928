/// <summary>
/// Maps string keys to ints through a private dictionary.
/// </summary>
internal sealed class NameIndexMap
{
  private System.Collections.Generic.Dictionary<string, int> entries;

  internal NameIndexMap()
  {
    entries = new System.Collections.Generic.Dictionary<string, int>();
  }

  public int this[string key]
  {
    // Reading an absent key throws KeyNotFoundException; the setter adds the key or overwrites its
    // value.
    get { return entries[key]; }
    set { entries[key] = value; }
  }

  public int GetCount()
  {
    return entries.Count;
  }

  public System.Collections.Generic.Dictionary<string, int>.KeyCollection GetKeys()
  {
    return entries.Keys;
  }

  public void AddEntry(string key, int value)
  {
    // Unlike the indexer setter, this throws ArgumentException when the key already exists.
    entries.Add(key, value);
  }

  public bool HasKey(string key)
  {
    return entries.ContainsKey(key);
  }
}
