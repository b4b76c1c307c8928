/// <summary>
/// Thrown when a font cannot be loaded. The class adds no fields, so each constructor only passes
/// its arguments to ApplicationException, which keeps the message, the inner cause and any
/// serialized state. Because the type is internal, code outside this assembly cannot name it and
/// can catch it only as ApplicationException or Exception.
/// </summary>
internal class FontLoadException : System.ApplicationException
{
    /// <summary>Initializes a new instance of the <see cref="T:FontLoadException" /> class.</summary>
    public FontLoadException() { }
    /// <summary>Initializes a new instance of the <see cref="T:FontLoadException" /> class with a specified error message.</summary>
    /// <param name="message">The message that describes the error.</param>
    public FontLoadException(string message) : base(message) { }
    /// <summary>Initializes a new instance of the <see cref="T:FontLoadException" /> class with a specified error message and a reference to the inner exception that is the cause of this exception.</summary>
    /// <param name="message">The error message that explains the reason for the exception.</param>
    /// <param name="innerException">The exception that is the cause of the current exception.  If the <paramref name="innerException" /> is not <see langword="null" />, the current exception is raised in a <see langword="catch" /> block that handles the inner exception.</param>
    public FontLoadException(string message, System.Exception innerException) : base(message, innerException) { }
    /// <summary>Initializes a new instance of the <see cref="T:FontLoadException" /> class with serialized data.</summary>
    /// <param name="info">The object that holds the serialized object data.</param>
    /// <param name="context">The contextual information about the source or destination.</param>
    /// <exception cref="T:System.ArgumentNullException">The <paramref name="info" /> parameter is <see langword="null" />.</exception>
    /// <exception cref="T:System.Runtime.Serialization.SerializationException">The class name is <see langword="null" /> or <see cref="P:System.Exception.HResult" /> is zero (0).</exception>
    public FontLoadException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info,  context) { }
}
