/// <summary>
/// A holder with one array field.
/// </summary>
internal sealed class ArrayHolder : AtomBase
{

    #region Fields
    
    private System.Array arrSystemValues;

    #endregion

    /// <summary>
    /// No conversion in the other atoms takes this kind.
    /// </summary>
    public override int GetKind()
    {
        return 1;
    }

    public override object GetBoxedValue()
    {
        return arrSystemValues;
    }

    public override void SetBoxedValue(object value)
    {
        arrSystemValues = (System.Array)value;
    }

}
