/*
 * Pairs a string key, fixed at construction, with a string value that SetValue can replace. The
 * attributes hide both raw fields from debugger variable windows.
 */
using System.Diagnostics;

internal sealed class NamedValue
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string key;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string value;

    internal NamedValue(string key, string value)
    {
        this.key = key;
        this.value = value;
    }

    public string GetKey()
    {
        return this.key;
    }

    public string GetValue()
    {
        return this.value;
    }

    public void SetValue(string value)
    {
        this.value = value;
    }
}
