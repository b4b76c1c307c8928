/*
 * Holds a box's size, an id fixed at construction and a locked flag as a shape container, converts
 * width and height to whole pixels through UnitConverter, and brackets its rendering between the
 * visitor's Enter and Leave.
 */
using Aspose.Xps;
[System.Serializable]
internal sealed class BoxSize: ShapeContainer
{
  private readonly int id;
  private bool locked;
  /// <summary>
  /// Chains to the main constructor with id 0.
  /// </summary>
  public BoxSize(
    float width, float height)
    : this(
      new System.Drawing.
        SizeF(width, height), 0)
  {
  }

  private System.Drawing.SizeF size =
    System.Drawing.SizeF.Empty;
  public BoxSize(
    System.Drawing.SizeF size, int id)
  {
    this.size = size;
    this.id = id;
  }

  public System.Drawing.SizeF GetSize()
  {
    return size;
  }

  public void SetSize(
    System.Drawing.SizeF value)
  {
    size = value;
  }

  public float GetWidth()
  {
    return size.Width;
  }

  public float GetHeight()
  {
    return size.Height;
  }

  public int GetWidthPixels()
  {
    return
      UnitConverter.PointsToRoundedPixels
        (GetWidth());
  }

  public int GetHeightPixels()
  {
    return
      UnitConverter.PointsToRoundedPixels(
        GetHeight());
  }

  public int GetId()
  {
    return id;
  }

  public bool IsLocked()
  {
    return locked;
  }

  public void SetLocked(bool value)
  {
    locked = value;
  }

  public override void Render(ElementVisitor visitor)
  {
    // Leave follows Enter after a normal return and also before a NamedText exception is rethrown;
    // any other exception exits without calling Leave.
    visitor.Enter(this);
    try
    {
      base.Render(visitor);
    }
    catch (NamedText)
    {
      visitor.Leave(this);
      throw;
    }
    visitor.Leave(this);
  }
}
