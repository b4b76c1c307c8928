using System;

/// <summary>
/// Atom that holds a 32-bit unsigned integer; its kind code is 21.
/// </summary>
internal sealed class IntegerAtom : AtomBase
{
    private uint value;

    public uint GetValue()
    {
        return value;
    }

    public override int GetKind()
    {
        return 21;
    }

    public override object GetBoxedValue()
    {
        return GetValue();
    }

    public override void SetBoxedValue(object boxed)
    {
        value = Convert.ToUInt32(boxed);
    }
}
