using System;

/// <summary>
/// Thrown when a font operation is asked for a font kind or font class it does not support.
/// </summary>
internal class fm : Exception
{
    public fm()
    {
    }

    public fm(string message) : base(message)
    {
    }
}
