using System.Collections.Generic;

/// <summary>
/// The strings of a font's naming table by name ID and language, in the order they were read.
/// </summary>
internal sealed class NameTable2
{
    /// <summary>
    /// Language ID of English (United States) on the Windows platform, preferred when a name is
    /// asked for without a language.
    /// </summary>
    private const int PreferredLanguage = 1033;

    private readonly Dictionary<NameId, List<KeyValuePair<int, string>>> names =
        new Dictionary<NameId, List<KeyValuePair<int, string>>>();

    /// <summary>
    /// The name in the given language, or null.
    /// </summary>
    public string GetName(NameId id, int language)
    {
        List<KeyValuePair<int, string>> entries;
        if (!names.TryGetValue(id, out entries))
        {
            return null;
        }
        foreach (KeyValuePair<int, string> entry in entries)
        {
            if (entry.Key == language)
            {
                return entry.Value;
            }
        }
        return null;
    }

    /// <summary>
    /// The English (United States) name, else the Macintosh English one (language 0), else the
    /// first one read; null when the table has no name of that ID.
    /// </summary>
    public string GetName(NameId id)
    {
        string name = GetName(id, PreferredLanguage);
        if (name == null)
        {
            name = GetName(id, 0);
        }
        if (name == null)
        {
            List<KeyValuePair<int, string>> entries;
            if (names.TryGetValue(id, out entries) && entries.Count > 0)
            {
                name = entries[0].Value;
            }
        }
        return name;
    }

    /// <summary>
    /// The name with every character outside printable ASCII dropped, as PostScript names are
    /// written; null when there is no such name.
    /// </summary>
    public string GetAsciiName(NameId id)
    {
        string name = GetName(id);
        if (name == null)
        {
            return null;
        }
        System.Text.StringBuilder builder = new System.Text.StringBuilder(name.Length);
        foreach (char character in name)
        {
            if (character > ' ' && character < 127)
            {
                builder.Append(character);
            }
        }
        return builder.ToString();
    }

    /// <summary>
    /// Every distinct name of the ID over all languages, in the order read; empty when there is
    /// none.
    /// </summary>
    public string[] GetAllNames(NameId id)
    {
        List<string> result = new List<string>();
        List<KeyValuePair<int, string>> entries;
        if (names.TryGetValue(id, out entries))
        {
            foreach (KeyValuePair<int, string> entry in entries)
            {
                if (!result.Contains(entry.Value))
                {
                    result.Add(entry.Value);
                }
            }
        }
        return result.ToArray();
    }

    /// <summary>
    /// Stores the name for the ID and language, replacing one stored before.
    /// </summary>
    public void SetName(NameId id, int language, string value)
    {
        List<KeyValuePair<int, string>> entries;
        if (!names.TryGetValue(id, out entries))
        {
            entries = new List<KeyValuePair<int, string>>();
            names[id] = entries;
        }
        for (int i = 0; i < entries.Count; i++)
        {
            if (entries[i].Key == language)
            {
                entries[i] = new KeyValuePair<int, string>(language, value);
                return;
            }
        }
        entries.Add(new KeyValuePair<int, string>(language, value));
    }

    /// <summary>
    /// One entry per distinct full name, named by the family name of the same language (or the
    /// preferred family name) with the full name as its value.
    /// </summary>
    public ResourceEntry[] GetResources()
    {
        List<ResourceEntry> result = new List<ResourceEntry>();
        List<string> seen = new List<string>();
        List<KeyValuePair<int, string>> entries;
        if (names.TryGetValue(NameId.FullName, out entries))
        {
            foreach (KeyValuePair<int, string> entry in entries)
            {
                if (seen.Contains(entry.Value))
                {
                    continue;
                }
                seen.Add(entry.Value);
                string family = GetName(NameId.FamilyName, entry.Key) ?? GetName(NameId.FamilyName);
                result.Add(new ResourceEntry(family, entry.Value));
            }
        }
        return result.ToArray();
    }
}
