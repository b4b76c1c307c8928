/*
 * Exception type derived from StoreException. Each of its four constructors passes its arguments
 * straight to the matching base constructor.
 */
using System;
using System.Runtime.Serialization;

internal class ProcessingException : StoreException
{
    public ProcessingException()
    {
    }

    public ProcessingException(string message) : base(message)
    {
    }

    public ProcessingException(string message, Exception innerException)
        : base(message, innerException)
    {
    }

    /// <summary>
    /// Used when a serialized instance is rebuilt; it restores the base state from info.
    /// </summary>
    protected ProcessingException(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }
}
