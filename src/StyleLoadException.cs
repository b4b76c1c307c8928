using System;

/// <summary>
/// Thrown when a Type 1 font program or its metrics file cannot be read.
/// </summary>
internal sealed class StyleLoadException : FontLoadException
{
    public StyleLoadException(string message) : base(message)
    {
    }

    public StyleLoadException(string message, Exception innerException) : base(message, innerException)
    {
    }
}
