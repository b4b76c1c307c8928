/// <summary>
/// A holder with one array field.
/// </summary>
internal sealed class ArrayHolder : AtomBase
{

    #region Fields
    
    private System.Array arrSystemValues;

    #endregion

}
