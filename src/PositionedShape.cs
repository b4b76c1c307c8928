/// <summary>
/// Serializable base for positioned shapes, holding rotation, location, label, visibility, text and
/// an optional fill; subclasses supply GetBounds. The glyph-origin constructor stores its indices
/// string as the label. Text starts empty, visibility true and location empty.
/// </summary>
[System.Serializable]
internal abstract class PositionedShape : ContentNode
{
 float rotation;
 string label;
 AppearanceStream fill;
 bool hasFill;
 System.Drawing.PointF location = System.Drawing.PointF.Empty;
 bool isVisible = true;
 string text = string.Empty;
 protected PositionedShape ( System.Drawing.PointF glyphsOrigin, string indices )
 {
  location = glyphsOrigin;
  label = indices;
 }
 protected PositionedShape ( )
 {
 }
 public float Rotation ( )
 {
  return rotation;
 }
 public void Rotation ( float value )
 {
  rotation = value;
 }
 public System.Drawing.PointF Location ( )
 {
  return location;
 }
 public void Location ( System.Drawing.PointF value )
 {
  location = value;
 }
 public string Label ( )
 {
  return label;
 }
 internal void Label ( string value )
 {
  label = value;
 }
 public bool IsVisible ( )
 {
  return isVisible;
 }
 public void IsVisible ( bool value )
 {
  isVisible = value;
 }
 internal bool HasFill ( )
 {
  return hasFill;
 }
 internal void HasFill ( bool value )
 {
  hasFill = value;
 }
 public string Text ( )
 {
  return text;
 }
 public void Text ( string value )
 {
  text = value;
 }
 public AppearanceStream Fill ( )
 {
  return fill;
 }
 public void Fill ( AppearanceStream value )
 {
  fill = value;
  // Setting Fill keeps hasFill in step, so passing null clears it; the HasFill setter changes only
  // the flag.
  hasFill = (fill != null);
 }
 public abstract System.Drawing.RectangleF GetBounds ( );
}
