/// <summary>
/// Represents a gradient stop of a linear gradient.
/// </summary>
internal sealed class ColorStop
{
   // Color.
   private Color2 color = Color2.Empty;

   // Offset value.
   private float offset;

   /// <summary>
   /// Creates new object with the specified color and offset value.
   /// </summary>
   /// <param name="color">The color.</param>
   /// <param name="offset">The offset value.</param>
   public ColorStop(Color2 color, float offset)
   {
      this.color = color;
      this.offset = offset;
   }

   /// <summary>
   /// Gets a color.
   /// </summary>
   public Color2 GetColor()
   {
      return color;
   }

   /// <summary>
   /// Sets a color.
   /// </summary>
   public void SetColor(Color2 value)
   {
      color = value;
   }

   /// <summary>
   /// Gets an offset value.
   /// </summary>
   public float GetOffset()
   {
      return offset;
   }

   /// <summary>
   /// Sets an offset value.
   /// </summary>
   public void SetOffset(float value)
   {
      offset = value;
   }
}
