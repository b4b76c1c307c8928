using System;

/// <summary>
/// A glyph program cannot go on (an operand missing from the stack, a definition where none is
/// allowed); the interpreter stops the program and keeps what it has done so far.
/// </summary>
internal sealed class HintingException : Exception
{
    public HintingException()
    {
    }
}
