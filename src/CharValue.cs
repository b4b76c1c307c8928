using System;

/// <summary>
/// Atom that holds a character; its kind code is 20.
/// </summary>
internal sealed class CharValue : AtomBase
{
    private char value;

    public char GetValue()
    {
        return value;
    }

    public override int GetKind()
    {
        return 20;
    }

    public override object GetBoxedValue()
    {
        return GetValue();
    }

    public override void SetBoxedValue(object boxed)
    {
        value = Convert.ToChar(boxed);
    }
}
