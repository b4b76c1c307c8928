/*
 * An exception derived from InvalidTableException, with message, inner-exception and serialization
 * constructors that each pass straight to the base.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

internal sealed class StoreFailure : InvalidTableException
{
	public StoreFailure()
	{
	}

	public StoreFailure(string message) : base(message)
	{
	}
	
	public StoreFailure(string message, Exception innerException) : base(message, innerException)
	{
	}
	
	public StoreFailure(SerializationInfo info, StreamingContext context):base(info, context)
	{
	}
}
