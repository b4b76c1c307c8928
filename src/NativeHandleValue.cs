using System;

/// <summary>
/// Atom that holds a native-size handle; its kind code is 17.
/// </summary>
internal sealed class NativeHandleValue : AtomBase
{
    private nint value;

    public nint GetValue()
    {
        return value;
    }

    public override int GetKind()
    {
        return 17;
    }

    public override object GetBoxedValue()
    {
        return GetValue();
    }

    public override void SetBoxedValue(object boxed)
    {
        value = new IntPtr(Convert.ToInt64(boxed));
    }
}
