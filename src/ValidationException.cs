/*
 * Exception raised when input fails validation; it is marked serializable and has the protected
 * constructor the runtime serializer calls to rebuild an instance from stored data.
 */
using System;
using System.Runtime.Serialization;

/// <summary>
/// Raised when input data fails validation.
/// </summary>
[Serializable]
internal class ValidationException : Exception
{
    public ValidationException()
    {
    }

    public ValidationException(string message) : base(message)
    {
    }

    public ValidationException(string message, Exception innerException) : base(message, innerException)
    {
    }

    protected ValidationException(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }
}
