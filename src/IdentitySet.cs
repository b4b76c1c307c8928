/// <summary>
/// Dictionary of ints in which AddSelf maps each key to itself and throws on a duplicate. Lock and
/// Unlock only set the flag that IsLocked reports.
/// </summary>
sealed class IdentitySet : System.Collections.Generic.Dictionary<int, int>
{
 bool locked;
 public IdentitySet ( )
 {
 }
 public void AddSelf ( int key )
 {
  Add(key, key);
 }
 public void RemoveKey ( int key )
 {
  Remove(key);
 }
 public bool HasKey ( int key )
 {
  return ContainsKey(key);
 }
 public int KeyCount ( )
 {
  return Keys.Count;
 }
 public bool IsLocked ( )
 {
  return locked;
 }
 internal void Unlock ( )
 {
  locked = false;
 }
 internal void Lock ( )
 {
  locked = true;
 }
}
