using System;

/// <summary>
/// A charstring holds a byte where a token of another kind was expected.
/// </summary>
internal sealed class ParseException : Exception
{
    public ParseException(string message) : base(message)
    {
    }
}
