/*
 * An exception base derived from ApplicationException; each of its four constructors passes its
 * message, inner exception or serialized data straight to the base class.
 */
using System;
using System.Runtime.Serialization;

internal class StoreExceptionBase : ApplicationException
{
    
    public StoreExceptionBase() { }
    
    public StoreExceptionBase(string message) : base(message) { }
    
    public StoreExceptionBase(string message, Exception innerException) : base(message, innerException) { }
    
    public StoreExceptionBase(SerializationInfo info, StreamingContext context) : base(info, context) { }
}
