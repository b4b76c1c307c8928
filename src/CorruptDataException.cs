/*
 * Signals corrupt data as a ValidationException, optionally wrapping the exception that revealed
 * the corruption.
 */
using System;

internal sealed class CorruptDataException : ValidationException
{
    public CorruptDataException(string message) : base(message)
    {
    }
    public CorruptDataException(string message, Exception innerException) : base(message, innerException)
    {
    }
}
