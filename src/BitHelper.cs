using System.Collections.Generic;

/// <summary>
/// Flag tests and a dictionary look-up with a fallback value.
/// </summary>
internal static class BitHelper
{
    /// <summary>
    /// True when every bit of flag is set in value.
    /// </summary>
    public static bool csm(int value, int flag)
    {
        return BitFlags.fmu(value, flag);
    }

    /// <summary>
    /// The value stored under key, or defaultValue when the key is absent.
    /// </summary>
    public static TValue csm<TKey, TValue>(IDictionary<TKey, TValue> dictionary, TKey key, TValue defaultValue)
    {
        TValue value;
        return dictionary.TryGetValue(key, out value) ? value : defaultValue;
    }
}
