using System;

/// <summary>
/// Atom that holds a single-precision number; its kind code is 22.
/// </summary>
internal sealed class FloatValue : AtomBase
{
    private float value;

    public float GetValue()
    {
        return value;
    }

    public override int GetKind()
    {
        return 22;
    }

    public override object GetBoxedValue()
    {
        return GetValue();
    }

    public override void SetBoxedValue(object boxed)
    {
        value = Convert.ToSingle(boxed);
    }
}
