using System;
using System.Collections.Generic;

/// <summary>
/// Creates the string-keyed dictionaries used for name lookups; keys compare ordinally.
/// </summary>
internal static class DictionaryFactory
{
    public static Dictionary<string, T> Create<T>()
    {
        return new Dictionary<string, T>(StringComparer.Ordinal);
    }
}
