/// <summary>
/// A profile tag holding one XYZ value, such as a colorant.
/// </summary>
internal sealed class XyzTag
{
    private readonly XyzNumber value;

    public XyzTag(XyzNumber value)
    {
        this.value = value;
    }

    public XyzNumber GetValue()
    {
        return value;
    }
}
