using System;

/// <summary>
/// Raised when a colour matrix has no inverse.
/// </summary>
internal sealed class SingularMatrixException : ApplicationException
{
    public SingularMatrixException()
    {
    }
}
