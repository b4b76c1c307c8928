/*
 * Declares an internal sealed exception derived from FontLoadException, whose four constructors,
 * including the serialization one, pass their arguments unchanged to the matching base
 * constructors.
 */
namespace Aspose.Xps;

using System.Runtime.Serialization;
using System;

internal sealed class ProcessingException4 : FontLoadException
{
	public ProcessingException4() : base()
	{
	}


	public ProcessingException4(string message) : base(message)
	{
	}


	public ProcessingException4(string message, System.Exception innerException) : base(message, innerException)
	{
	}


	public ProcessingException4(SerializationInfo info, StreamingContext context) : base(info, context)
	{
	}
}
