/*
 * Keeps a two-way map between glyph names and integer codes: each name maps to an array of codes,
 * and each code maps to the list of names registered with it. For an unknown key, lookups return
 * 0, a one-element array holding 0, or a default name from StringTable.
 */
using System.Collections.Generic;

internal abstract class KeyLookupBase
{
    private Dictionary<string, int[]> m_dictCodes;
    private Dictionary<int, List<string>> m_dictGlyphsToCodes;

    public KeyLookupBase()
    {
        m_dictCodes = new Dictionary<string, int[]>();
        m_dictGlyphsToCodes = new Dictionary<int, List<string>>();
    }

    public virtual int GetPrimaryId(string glyphName)
    {
        return m_dictCodes.ContainsKey(glyphName) ? m_dictCodes[glyphName][0] : 0;
    }

    public virtual int[] GetIds(string glyphName)
    {
        return m_dictCodes.ContainsKey(glyphName) ? m_dictCodes[glyphName] : new int[1];
    }

    public virtual string GetPrimaryName(int code)
    {
        return m_dictGlyphsToCodes.ContainsKey(code) ? m_dictGlyphsToCodes[code][0] : StringTable.Lookup(-823270469);
    }

    public virtual string[] GetNames(int code)
    {
        return m_dictGlyphsToCodes.ContainsKey(code) ?
            m_dictGlyphsToCodes[code].ToArray() : new string[] { StringTable.Lookup(-823270469) };
    }

    /// <summary>
    /// Registering a name again replaces its forward array, but the reverse lists only grow:
    /// registering a name twice with code 65 lists it twice under 65.
    /// </summary>
    internal void Register(string glyphName, int[] unicodes)
    {
        this.m_dictCodes[glyphName] = unicodes;

        foreach (var code in unicodes)
        {
            if (!m_dictGlyphsToCodes.ContainsKey(code))
                m_dictGlyphsToCodes.Add(code, new List<string>());

            m_dictGlyphsToCodes[code].Add(glyphName);
        }
    }

    /// <summary>
    /// The array size equals the number of distinct codes, filled in the dictionary's enumeration
    /// order.
    /// </summary>
    internal int[] GetRegisteredIds()
    {
        var ids = new int[m_dictGlyphsToCodes.Keys.Count];
        int i = 0;
        foreach (var code in m_dictGlyphsToCodes.Keys)
        {
            ids[i++] = code;
        }

        return ids;
    }
}
