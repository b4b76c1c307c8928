using System.Drawing;

/// <summary>
/// A block of laid-out content: where it stands, the margins around it, its size with those
/// margins, and the scene nodes that draw it.
/// </summary>
internal abstract class ImageElementBase : Element2
{
    public PointF Location { get; set; }

    public Insets Margins { get; set; }

    public abstract SizeF Size { get; }

    public abstract ContentNode[] Parts();

    public PointF GetLocation()
    {
        return Location;
    }

    public void SetLocation(PointF value)
    {
        Location = value;
    }

    /// <summary>
    /// The size with margins, as Size gives it.
    /// </summary>
    public SizeF cvm()
    {
        return Size;
    }

    /// <summary>
    /// Moves the element to the top y, keeping its x.
    /// </summary>
    public void SetLocationY(float y)
    {
        Location = new PointF(Location.X, y);
    }
}
