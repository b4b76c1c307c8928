/*
 * Exception for CFF font loading failures; each constructor forwards its arguments unchanged to
 * the FontLoadException base.
 */
using System;
using System.Runtime.Serialization;

internal sealed class CffException : FontLoadException
{
	public CffException()
	{
	}

	public CffException(string message) : base(message)
	{
	}

	public CffException(string message, Exception innerException) : base(message, innerException)
	{
	}

	public CffException(SerializationInfo info, StreamingContext context) : base(info, context)
	{
	}
}
