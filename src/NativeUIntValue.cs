using System;

/// <summary>
/// Atom that holds an unsigned native-size integer; its kind code is 18.
/// </summary>
internal sealed class NativeUIntValue : AtomBase
{
    private nuint value;

    public nuint GetValue()
    {
        return value;
    }

    public override int GetKind()
    {
        return 18;
    }

    public override object GetBoxedValue()
    {
        return GetValue();
    }

    public override void SetBoxedValue(object boxed)
    {
        value = new UIntPtr(Convert.ToUInt64(boxed));
    }
}
