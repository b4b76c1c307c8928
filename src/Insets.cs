/// <summary>
/// Holds four float margins, left, top, right and bottom; Zero gives all four as 0.
/// </summary>
internal struct Insets
{
    public float Left, Top, Right, Bottom;

    public Insets(float left, float top, float right, float bottom)
    {
        this.Left = left;
        this.Top = top;
        this.Right = right;
        this.Bottom = bottom;
    }

    public static Insets Zero()
    {
        return new Insets(0, 0, 0, 0);
    }
}
