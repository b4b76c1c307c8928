using System;

/// <summary>
/// Thrown when a font operation is asked for a font kind or font class it does not support.
/// </summary>
internal class UnsupportedFontKindException : Exception
{
    public UnsupportedFontKindException()
    {
    }

    public UnsupportedFontKindException(string message) : base(message)
    {
    }
}
