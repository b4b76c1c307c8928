/// <summary>
/// A run of TrueType instructions: a byte array and the first and last index (inclusive) of the
/// run within it. A function keeps the bytes of the program that defined it.
/// </summary>
internal sealed class InstructionStream
{
    private readonly byte[] bytes;
    private readonly int start;
    private readonly int end;

    /// <summary>
    /// The whole array; no array is an empty run.
    /// </summary>
    public InstructionStream(byte[] code) : this(code, 0, code == null ? -1 : code.Length - 1)
    {
    }

    public InstructionStream(byte[] code, int start, int end)
    {
        bytes = code;
        this.start = start;
        this.end = end;
    }

    public byte[] GetBytes()
    {
        return bytes;
    }

    public int GetStart()
    {
        return start;
    }

    public int GetEnd()
    {
        return end;
    }

    public byte this[int index]
    {
        get { return bytes[index]; }
    }
}
