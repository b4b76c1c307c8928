/*
 * Exception type derived from ProcessingException. Each constructor forwards its arguments
 * unchanged to the matching base constructor, including the serialization constructor.
 */
using System;

internal sealed class ConfigurationException : ProcessingException
{
	#region Constructors

	public ConfigurationException() { }
	public ConfigurationException(string message) : base(message) { }
	public ConfigurationException(string message, Exception innerException) : base(message, innerException) { }
	public ConfigurationException(System.Runtime.Serialization.SerializationInfo info,
			System.Runtime.Serialization.StreamingContext context) : base(info, context) { }

	#endregion
}
