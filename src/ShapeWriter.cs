/// <summary>
/// Writes a linear gradient's stops after two fixed leading values: first a stop count, then each
/// stop's offset scaled to 0–255 and its color. A brush with no stops is written as two stops, the
/// start color at 0 and the end color at 255.
/// </summary>
sealed class ShapeWriter : ContentWriter2
{
 public ShapeWriter ( PackageContext context ) : base(context)
 {
 }
 public void WriteShapeData ( LinearGradientShading brush )
 {
  Output().WriteValue(2, 2, false);
  Output().WriteValue(0, 2, false);
  if (brush.GetGradientStops().Length == 0)
  {
   Output().WriteValue(2, 4, false);
   WriteStop(brush.GetStartColor(), 0);
   WriteStop(brush.GetEndColor(), 255);
   return;
  }
  Output().WriteValue(brush.GetGradientStops().Length, 4, false);
  for (int i = 0; i < brush.GetGradientStops().Length; i++)
  {
   Color2 color = brush.GetGradientStops()[i].GetColor();
   // The cast truncates, so an offset of 0.5 gives 127.5 and becomes 127.
   byte offset = (byte)(brush.GetGradientStops()[i].GetOffset() * 255f);
   WriteStop(color, offset);
  }
 }
 private void WriteStop ( Color2 color, byte offset )
 {
  Output().Write((int)offset);
  Output().WriteValue(color);
 }
}
