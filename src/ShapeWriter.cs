/// <summary>
/// Writes a linear gradient as a header, a stop count and offset and colour pairs.
/// </summary>
sealed class ShapeWriter : ContentWriter2
{
 public ShapeWriter ( PackageContext context ) : base(context)
 {
 }
 public void WriteShapeData ( LinearGradientBrush2 brush )
 {
  Output().WriteValue(2, 2, false);
  Output().WriteValue(0, 2, false);
  // With no stops array, two stops are written: start colour at 0 and end colour at 255.
  if (brush.GradientStops() == null)
  {
   Output().WriteValue(2, 4, false);
   WriteStop(brush.StartColor(), 0);
   WriteStop(brush.EndColor(), 255);
   return;
  }
  Output().WriteValue(brush.GradientStops().Length, 4, false);
  for (int i = 0; i < brush.GradientStops().Length; i++)
  {
   Color2 color = brush.GradientStops()[i].Color();
   // Offsets scale from 0..1 to 0..255; 0.5 gives 127 because the cast truncates.
   byte offset = (byte)(brush.GradientStops()[i].Offset() * 255f);
   WriteStop(color, offset);
  }
 }
 private void WriteStop ( Color2 color, byte offset )
 {
  Output().Write((int)offset);
  Output().WriteValue(color);
 }
}
