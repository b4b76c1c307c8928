using System;

/// <summary>
/// Atom that holds a 16-bit packed date; its kind code is 11.
/// </summary>
internal sealed class DateAtom : AtomBase
{
    private ushort value;

    public ushort GetValue()
    {
        return value;
    }

    public override int GetKind()
    {
        return 11;
    }

    public override object GetBoxedValue()
    {
        return GetValue();
    }

    public override void SetBoxedValue(object boxed)
    {
        value = Convert.ToUInt16(boxed);
    }
}
