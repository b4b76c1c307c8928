/*
 * Exception type whose four constructors each pass their arguments to SerializableException; the
 * last rebuilds an instance from serialized data.
 */
using System;
using System.Runtime.Serialization;
internal sealed class CacheException3 : SerializableException
{
	public CacheException3()
	{
	}

	public CacheException3(string message) : base(message)
	{
	}

	public CacheException3(string message, Exception innerException) : base(message, innerException)
	{
	}

	public CacheException3(SerializationInfo info, StreamingContext context) : base(info, context)
	{
	}
}
