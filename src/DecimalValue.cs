using System;

/// <summary>
/// Atom that holds a decimal; its kind code is 7.
/// </summary>
internal sealed class DecimalValue : AtomBase
{
    private decimal value;

    public decimal GetValue()
    {
        return value;
    }

    public override int GetKind()
    {
        return 7;
    }

    public override object GetBoxedValue()
    {
        return GetValue();
    }

    public override void SetBoxedValue(object boxed)
    {
        value = Convert.ToDecimal(boxed);
    }
}
