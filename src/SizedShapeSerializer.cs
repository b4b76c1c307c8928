/// <summary>
/// Serializes BoxSize nodes as an element holding width, height and id. Reading needs both width
/// and height and returns null if either is missing. The id is optional; without it, the BoxSize is
/// built from width and height alone.
/// </summary>
sealed class SizedShapeSerializer : ElementSerializer
{
 public SizedShapeSerializer ( )
 {
 }
 protected override string ElementName ( )
 {
  return StringTable.Lookup(-823313603);
 }
 public override bool CanHandle ( ContentNode node )
 {
  return node is BoxSize;
 }
 protected override void WriteProperties ( ContentNode node, CodecWriter writer )
 {
  // The node must be a BoxSize, as CanHandle checks; for any other node box is null and the first
  // access throws.
  BoxSize box = node as BoxSize;
  writer.Output().Write(StringTable.Lookup(-823221187), box.GetSize().Width);
  writer.Output().Write(StringTable.Lookup(-823221199), box.GetSize().Height);
  writer.Output().Write(StringTable.Lookup(-823214325), box.GetId());
 }
 protected override ContentNode ReadProperties ( ContentReader reader )
 {
  float width;
  float height;
  if (reader.TryGetFloat(StringTable.Lookup(-823221187), out width) && reader.TryGetFloat(StringTable.Lookup(-823221199), out height))
  {
   int id;
   if (reader.TryGetInt(StringTable.Lookup(-823214325), out id))
   {
    return new BoxSize(new System.Drawing.SizeF(width, height), id);
   }
   return new BoxSize(width, height);
  }
  return null;
 }
}
