/*
 * An exception type with a parameterless form and one that takes a message; it adds nothing else
 * to Exception.
 */
using System;

internal class ProcessingException3 : Exception
{
    public ProcessingException3()
    {
    }

    public ProcessingException3(string message) : base(message)
    {
    }
}
