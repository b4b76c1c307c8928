using System.Collections.Generic;

/// <summary>
/// Glyph-name tables of the built-in fonts, by font name. Each table lists a name per character
/// code; codes with a null name are left out of the map.
/// </summary>
internal sealed class ResourceCollection
{
    private readonly Dictionary<string, CharacterNameMap> maps = new Dictionary<string, CharacterNameMap>();

    public ResourceCollection()
    {
    }

    /// <summary>
    /// Registers a table under a font name; registering the same name again replaces it.
    /// </summary>
    public void Register(string name, string[] names)
    {
        CharacterNameMap map = new CharacterNameMap();
        for (int code = 0; code < names.Length; code++)
        {
            if (names[code] != null)
            {
                map.SetEntry(code, names[code]);
            }
        }
        maps[name] = map;
    }

    /// <summary>
    /// The map registered under the name, or null for an unknown or null name.
    /// </summary>
    public CharacterNameMap Find(string name)
    {
        CharacterNameMap map;
        if (name != null && maps.TryGetValue(name, out map))
        {
            return map;
        }
        return null;
    }
}
