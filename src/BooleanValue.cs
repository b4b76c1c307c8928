internal sealed class BooleanValue : AtomBase
{
    /// <summary>
    /// The value is only stored here.
    /// </summary>
    private bool value;
}
