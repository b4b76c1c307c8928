/// <summary>
/// Abstract BinaryRecord that passes its long argument to the base constructor and keeps an int
/// kind readable through GetKind. Subclasses supply Describe.
/// </summary>
internal abstract class ShapeElement : BinaryRecord
{
    protected int kind;

    #region Constructors and Destructors
    internal ShapeElement(long a, int b) : base(a)
    {
        this.kind = b;
    }
    #endregion

    #region Public Methods and Operators
    public int GetKind()
    {
        return this.kind;
    }
    #endregion

    #region Methods
    internal abstract string Describe();
    #endregion
}
