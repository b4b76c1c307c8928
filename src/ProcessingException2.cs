/*
 * An ApplicationException subtype with only a parameterless constructor and no members of its own.
 */
using System;

internal sealed class ProcessingException2 : ApplicationException
{
    #region Constructors and Destructors
    public ProcessingException2()
    {
    }
    #endregion
}
