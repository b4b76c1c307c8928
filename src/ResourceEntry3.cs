/// <summary>
/// Keeps a name, a FontFile5 category and a byte array, set once at construction and returned by
/// its getters.
/// </summary>
internal sealed class ResourceEntry3 {
 private readonly string name;
 private readonly FontFile5 category;
 private readonly byte[] data;

 internal ResourceEntry3(string name, FontFile5 category, byte[] data) {
  this.name = name;
  this.category = category;
  this.data = data;
 }

 internal string GetName() {
  return name;
 }

 internal FontFile5 GetCategory() {
  return category;
 }

 /// <summary>
 /// Returns the stored array itself, not a copy.
 /// </summary>
 internal byte[] GetData() {
  return data;
 }
}
