using System.Collections.Generic;

/// <summary>
/// Base of the named instruction entries: a name, a kind, the arguments in the order they were
/// added, and for range entries the end of the range.
/// </summary>
internal abstract class ErrorBase
{
    private string name;

    private InstructionKind kind;

    private readonly List<object> arguments = new List<object>();

    private long rangeEnd;

    protected ErrorBase()
    {
    }

    protected ErrorBase(string name, InstructionKind kind)
    {
        this.name = name;
        this.kind = kind;
    }

    /// <summary>
    /// Appends an argument.
    /// </summary>
    internal void AddArgument(object argument)
    {
        arguments.Add(argument);
    }

    /// <summary>
    /// Sets the end of a range entry; the start goes in as an argument.
    /// </summary>
    internal void SetRangeEnd(long end)
    {
        rangeEnd = end;
    }
}
