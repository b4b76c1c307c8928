/// <summary>
/// Bounds transform that scales only the width by GetAmount() and rounds it to an int, keeping X, Y
/// and height; a width of 10 at 1.5 becomes 15.
/// </summary>
sealed class RectScaler : BoundsTransformer
{
 public RectScaler ( )
 {
 }
 public override Color2 ApplyTransform ( Color2 bounds )
 {
  return new Color2(bounds.X(), bounds.Y(), (int)System.Math.Round(bounds.Width() * GetAmount()), bounds.Height());
 }
 protected override BoundsTransformer CreateInstance ( )
 {
  return new RectScaler();
 }
}
