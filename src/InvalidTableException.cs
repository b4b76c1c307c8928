using System;
using System.Runtime.Serialization;

/// <summary>
/// Raised when a font table is malformed or of an unexpected kind.
/// </summary>
[Serializable]
internal class InvalidTableException : Exception
{
    public InvalidTableException()
    {
    }

    public InvalidTableException(string message) : base(message)
    {
    }

    public InvalidTableException(string message, Exception innerException) : base(message, innerException)
    {
    }

    protected InvalidTableException(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }
}
