using System.Collections.Generic;

/// <summary>
/// A composite glyph: after the 10-byte header, one record per component (flags, glyph index, two
/// arguments, then an optional scale or 2x2 transform), and, when the last component's flags ask
/// for it, a 16-bit instruction length and the instruction bytes. The record positions are found
/// once, on first use, by Prepare.
/// </summary>
internal sealed class CompositeSegment : Segment3
{
    /// <summary>
    /// Flag: the two arguments are 16-bit words rather than bytes.
    /// </summary>
    public const int ops = 0x0001;

    /// <summary>
    /// Flag: the arguments are x and y offsets (signed) rather than point numbers (unsigned).
    /// </summary>
    private const int ArgsAreXyValues = 0x0002;

    /// <summary>
    /// Flag: one 2.14 scale for both axes follows the arguments.
    /// </summary>
    private const int HasScale = 0x0008;

    /// <summary>
    /// Flag: another component record follows this one.
    /// </summary>
    private const int MoreComponents = 0x0020;

    /// <summary>
    /// Flag: separate 2.14 x and y scales follow the arguments.
    /// </summary>
    private const int HasXYScale = 0x0040;

    /// <summary>
    /// Flag: a 2x2 matrix of 2.14 values follows the arguments.
    /// </summary>
    private const int HasTwoByTwo = 0x0080;

    /// <summary>
    /// Flag, read from the last component: instructions follow the component records.
    /// </summary>
    public const int HasInstructions = 0x0100;

    private readonly List<int> componentStarts = new List<int>();

    private int instructionsStart;

    private int instructionLength;

    public CompositeSegment(ByteSource source, int offset, int length) : base(source, offset, length, Segment3.SegmentKind.Composite)
    {
    }

    protected override void Prepare()
    {
        if (stopRequested)
        {
            return;
        }
        lock (syncRoot)
        {
            if (stopRequested)
            {
                return;
            }
            int position = 10;
            int flags = MoreComponents;
            while ((flags & MoreComponents) == MoreComponents)
            {
                componentStarts.Add(position);
                flags = BinaryBuffer.ReadUInt16(position);
                // Flags and glyph index, then the two arguments.
                position += 4;
                position += (flags & ops) == ops ? 4 : 2;
                position += TransformSize(flags);
            }
            int end = position;
            if ((flags & HasInstructions) == HasInstructions)
            {
                instructionLength = BinaryBuffer.ReadUInt16(position);
                instructionsStart = position + 2;
                end = instructionsStart + instructionLength;
            }
            // Bytes past the glyph's data, up to the length given for it, are padding.
            SetExtraValue(rbs() - end);
            stopRequested = true;
        }
    }

    private static int TransformSize(int flags)
    {
        if ((flags & HasScale) == HasScale)
        {
            return 2;
        }
        if ((flags & HasXYScale) == HasXYScale)
        {
            return 4;
        }
        if ((flags & HasTwoByTwo) == HasTwoByTwo)
        {
            return 8;
        }
        return 0;
    }

    /// <summary>
    /// The number of instruction bytes.
    /// </summary>
    public override int ComputeLength()
    {
        Prepare();
        return instructionLength;
    }

    /// <summary>
    /// The instruction bytes.
    /// </summary>
    public override ByteSource GetSource()
    {
        Prepare();
        return BinaryBuffer.Slice(instructionsStart, instructionLength);
    }

    /// <summary>
    /// The number of components.
    /// </summary>
    public int GetComponentCount()
    {
        Prepare();
        return componentStarts.Count;
    }

    /// <summary>
    /// The flags of component i.
    /// </summary>
    public int GetComponentFlags(int i)
    {
        Prepare();
        return BinaryBuffer.ReadUInt16(componentStarts[i]);
    }

    /// <summary>
    /// The glyph index of component i.
    /// </summary>
    public int GetComponentGlyphIndex(int i)
    {
        Prepare();
        return BinaryBuffer.ReadUInt16(componentStarts[i] + 2);
    }

    /// <summary>
    /// The first argument of component i: an x offset or a point number of the glyph built so far.
    /// </summary>
    public int GetFirstArgument(int i)
    {
        return ReadArgument(i, 0);
    }

    /// <summary>
    /// The second argument of component i: a y offset or a point number of the component.
    /// </summary>
    public int GetSecondArgument(int i)
    {
        return ReadArgument(i, 1);
    }

    private int ReadArgument(int i, int which)
    {
        int flags = GetComponentFlags(i);
        bool words = (flags & ops) == ops;
        int position = componentStarts[i] + 4 + (words ? 2 : 1) * which;
        int value = words ? BinaryBuffer.ReadUInt16(position) : BinaryBuffer.ReadByte(position);
        if ((flags & ArgsAreXyValues) == ArgsAreXyValues)
        {
            value = words ? (short)value : (sbyte)value;
        }
        return value;
    }

    /// <summary>
    /// The number of transform bytes of component i: 0, 2, 4 or 8.
    /// </summary>
    public int GetTransformSize(int i)
    {
        return TransformSize(GetComponentFlags(i));
    }

    /// <summary>
    /// A copy of the transform bytes of component i, as stored.
    /// </summary>
    public byte[] GetTransformBytes(int i)
    {
        int flags = GetComponentFlags(i);
        int position = componentStarts[i] + 4 + ((flags & ops) == ops ? 4 : 2);
        byte[] transform = new byte[TransformSize(flags)];
        BinaryBuffer.ReadBytes(position, transform, 0, transform.Length);
        return transform;
    }
}
