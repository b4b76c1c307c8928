using System;

/// <summary>
/// Atom that holds a 64-bit unsigned size; its kind code is 5.
/// </summary>
internal sealed class SizeAtom : AtomBase
{
    private ulong value;

    public ulong GetValue()
    {
        return value;
    }

    public override int GetKind()
    {
        return 5;
    }

    public override object GetBoxedValue()
    {
        return GetValue();
    }

    public override void SetBoxedValue(object boxed)
    {
        value = Convert.ToUInt64(boxed);
    }
}
