/*
 * Exception with either a StringTable default message or the caller's message.
 */
using System;

internal sealed class ScriptException : Exception
{
    public ScriptException()
      : base(StringTable.Lookup(-823304558))
    {
    }

    public ScriptException(string a)
      : base(a)
    {
    }
}
