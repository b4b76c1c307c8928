/// <summary>
/// Holds a single boolean flag, read and set through the IsEnabled method pair; it starts false.
/// </summary>
sealed class FlagHolder
{
 bool enabled;
 public FlagHolder ( )
 {
 }
 public bool IsEnabled ( )
 {
  return enabled;
 }
 public void IsEnabled ( bool value )
 {
  enabled = value;
 }
}
