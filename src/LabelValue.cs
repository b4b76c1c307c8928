/// <summary>
/// Record holding one label string, whose Kind is always 0.
/// </summary>
sealed class LabelValue : KindedRecord
{
 string label;
 public LabelValue ( )
 {
 }
 public string Label ( )
 {
  return label;
 }
 public void Label ( string value )
 {
  label = value;
 }
 public override byte Kind ( )
 {
  return 0;
 }
}
