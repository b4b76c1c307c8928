/// <summary>
/// Immutable record of one character's metrics: integer width, height and depth, set once in the
/// constructor and exposed through getters.
/// </summary>
sealed class GlyphMetrics2
{
 readonly char character;
 readonly int width;
 readonly int height;
 readonly int depth;
 public GlyphMetrics2 ( char character, int width, int height, int depth )
 {
  this.character = character;
  this.width = width;
  this.height = height;
  this.depth = depth;
 }
 public char Character ( )
 {
  return character;
 }
 public int Width ( )
 {
  return width;
 }
 public int Height ( )
 {
  return height;
 }
 public int Depth ( )
 {
  return depth;
 }
}
