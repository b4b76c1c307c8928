using System;

/// <summary>
/// Raised when a colour profile lacks a tag the transform needs.
/// </summary>
internal sealed class MissingTagException : ApplicationException
{
    public MissingTagException()
    {
    }
}
