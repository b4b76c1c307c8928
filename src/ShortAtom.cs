using System;

/// <summary>
/// Atom that holds a signed byte; its kind code is 2.
/// </summary>
internal sealed class ShortAtom : AtomBase
{
    private sbyte value;

    public sbyte GetValue()
    {
        return value;
    }

    public override int GetKind()
    {
        return 2;
    }

    public override object GetBoxedValue()
    {
        return GetValue();
    }

    public override void SetBoxedValue(object boxed)
    {
        value = Convert.ToSByte(boxed);
    }
}
