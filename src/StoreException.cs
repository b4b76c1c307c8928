/*
 * Defines an Exception subclass with the usual message, inner-exception and serialization
 * constructors, and no members of its own.
 */
using System;

using System.Runtime.Serialization;

internal class StoreException : Exception
{
    public StoreException()
        : base() { }
    public StoreException(string message)
        : base(message) { }
    public StoreException(string message, Exception e)
        : base(message, e) { }

    protected StoreException(SerializationInfo info, StreamingContext context)
        : base(info, context)
    {
    }
}
