/*
 * A ValidationException subtype for invalid content that adds no members beyond the usual
 * exception constructors.
 */
using System;
using System.Runtime.Serialization;

internal sealed class InvalidContentException : ValidationException
{
    
    public InvalidContentException() { }
    
    public InvalidContentException(string message) : base(message) { }
    
    public InvalidContentException(string message, Exception innerException) : base(message, innerException) { }
    
    /// <summary>
    /// Rebuilds the exception from serialized data, leaving the work to the base class.
    /// </summary>
    public InvalidContentException(SerializationInfo info, StreamingContext context) : base(info, context) { }
}
