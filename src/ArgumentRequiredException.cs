using System;

/// <summary>
/// Thrown when a required argument is null.
/// </summary>
internal sealed class ArgumentRequiredException : ArgumentNullException
{
    public ArgumentRequiredException(string paramName) : base(paramName)
    {
    }
}
