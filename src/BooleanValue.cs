internal sealed class BooleanValue : AtomBase
{
    /// <summary>
    /// The value is only stored here.
    /// </summary>
    private bool value;

    public bool GetValue()
    {
        return value;
    }

    public override int GetKind()
    {
        return 19;
    }

    public override object GetBoxedValue()
    {
        return GetValue();
    }

    public override void SetBoxedValue(object boxed)
    {
        value = System.Convert.ToBoolean(boxed);
    }
}
