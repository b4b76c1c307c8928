using System;
using System.Runtime.Serialization;

/// <summary>
/// Base for the library's exceptions that keep the standard serialization constructor.
/// </summary>
[Serializable]
internal class SerializableException : Exception
{
    public SerializableException()
    {
    }

    public SerializableException(string message) : base(message)
    {
    }

    public SerializableException(string message, Exception innerException) : base(message, innerException)
    {
    }

    protected SerializableException(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }
}
