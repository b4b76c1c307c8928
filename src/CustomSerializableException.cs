using System.Runtime.Serialization;

/// <summary>
/// Sealed exception type with the standard constructors, including the serialization one.
/// </summary>
internal sealed class CustomSerializableException : StoreException
{
#region .ctors

    /// <summary>
    /// Initializes a new CustomSerializableException class.
    /// </summary>
    public CustomSerializableException()
    {
    }

    /// <summary>
    /// Initializes a new CustomSerializableException class with a specified error message.
    /// </summary>
    /// <param name="message">message</param>
    public CustomSerializableException(string message)
        : base(message)
    {
    }
    #endregion

    /// <summary>
    /// Initializes a new instance of the <see cref="CustomSerializableException"/> class.
    /// </summary>
    /// <param name="info">The info.</param>
    /// <param name="context">The context.</param>
    protected CustomSerializableException(SerializationInfo info,
        StreamingContext context)
        : base(info, context)
    {
    }
}
