using System;

/// <summary>
/// Atom that holds a 64-bit signed integer; its kind code is 10.
/// </summary>
internal sealed class BoolAtom : AtomBase
{
    private long value;

    public long GetValue()
    {
        return value;
    }

    public override int GetKind()
    {
        return 10;
    }

    public override object GetBoxedValue()
    {
        return GetValue();
    }

    public override void SetBoxedValue(object boxed)
    {
        value = Convert.ToInt64(boxed);
    }
}
