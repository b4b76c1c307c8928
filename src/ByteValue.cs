using System;

/// <summary>
/// Atom that holds an unsigned byte; its kind code is 4.
/// </summary>
internal sealed class ByteValue : AtomBase
{
    private byte value;

    public byte GetValue()
    {
        return value;
    }

    public override int GetKind()
    {
        return 4;
    }

    public override object GetBoxedValue()
    {
        return GetValue();
    }

    public override void SetBoxedValue(object boxed)
    {
        value = Convert.ToByte(boxed);
    }
}
