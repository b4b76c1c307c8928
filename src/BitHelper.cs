using System.Collections.Generic;

/// <summary>
/// Flag tests and a dictionary look-up with a fallback value.
/// </summary>
internal static class BitHelper
{
    /// <summary>
    /// The value stored under key, or defaultValue when the key is absent.
    /// </summary>
    public static TValue csm<TKey, TValue>(IDictionary<TKey, TValue> dictionary, TKey key, TValue defaultValue)
    {
        TValue value;
        return dictionary.TryGetValue(key, out value) ? value : defaultValue;
    }
}
