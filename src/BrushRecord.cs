/// <summary>
/// Collects the fields of a metafile brush from one of several record layouts and turns them into a
/// fill source on request. ReadHeaderShort and ReadHeaderLong read the style, first colour and
/// hatch style as 16-bit or 32-bit fields, and the long form also reads the id. The three image
/// readers keep bitmap bytes, set the Image kind and select tiling. CreateBrush then builds a
/// solid, hatched or image fill from whatever the last reader set. A new record starts as solid
/// black with a white second colour.
/// </summary>
internal sealed class BrushRecord : IBrushRecord {
 private int id;
 private BrushKind kind;
 private Color2 color1;
 private Color2 color2;
 private HatchStyleCode hatchStyle;
 private FontSource2 brush;
 private byte[] imageData;
 private System.Drawing.Drawing2D.WrapMode wrapMode;

 internal BrushRecord() {
  kind = BrushKind.Solid;
  color1 = Color2.Black;
  color2 = Color2.White;
  hatchStyle = HatchStyleCode.Horizontal;
 }

 internal void ReadHeaderShort(BrushStreamReader reader) {
  kind = (BrushKind)reader.ReadInt16();
  color1 = reader.ReadColor();
  hatchStyle = (HatchStyleCode)reader.ReadInt16();
 }

 internal void ReadImageBytes(BrushStreamReader reader) {
  kind = BrushKind.Image;
  wrapMode = System.Drawing.Drawing2D.WrapMode.Tile;
  // Reads as many bytes as the stream's total length, so only a reader at position 0 gets the
  // whole stream; BinaryReader returns fewer bytes if it reaches the end first.
  imageData = reader.ReadBytes((int)reader.BaseStream.Length);
 }

 internal void ReadRemainingImage(BrushStreamReader reader) {
  kind = BrushKind.Image;
  wrapMode = System.Drawing.Drawing2D.WrapMode.Tile;
  int remaining = (int)(reader.BaseStream.Length - reader.BaseStream.Position);
  imageData = ImageInspector.BuildDibFile(reader, remaining);
 }

 internal void ReadHeaderLong(ExtendedStreamReader reader) {
  id = reader.ReadInt32();
  kind = (BrushKind)reader.ReadUInt32();
  color1 = reader.ReadColor();
  hatchStyle = (HatchStyleCode)reader.ReadInt32();
 }

 internal void ReadEmbeddedImage(ExtendedStreamReader reader) {
  // The header offset read below is counted from 8 bytes before the current position: entering at
  // position 108 with an offset of 52 seeks to 152.
  int recordStart = (int)reader.BaseStream.Position - 8;
  id = reader.ReadInt32();
  kind = BrushKind.Image;
  wrapMode = System.Drawing.Drawing2D.WrapMode.Tile;
  reader.ReadInt32();
  int headerOffset = reader.ReadInt32();
  int headerSize = reader.ReadInt32();
  reader.ReadInt32();
  int bitsSize = reader.ReadInt32();
  reader.BaseStream.Position = recordStart + headerOffset;
  imageData = ImageInspector.BuildDibWithTail(reader, headerSize, bitsSize);
 }

 /// <summary>
 /// Only image brushes use the transform. The pattern kinds build nothing and return the brush
 /// field left by an earlier call, which is null if there was none.
 /// </summary>
 internal FontSource2 CreateBrush(AffineMatrix2 transform) {
  switch (kind) {
  case BrushKind.Null:
   return null;
  case BrushKind.Solid:
   brush = new BrushSource(color1);
   break;
  case BrushKind.Hatched:
   brush = new HatchBrush((System.Drawing.Drawing2D.HatchStyle)hatchStyle, color1, color2);
   break;
  case BrushKind.Image:
   ImageBrush imageBrush = new ImageBrush(imageData, wrapMode);
   imageBrush.SetTransform(transform);
   brush = imageBrush;
   break;
  case BrushKind.Pattern:
   break;
  case BrushKind.Indexed:
   break;
  case BrushKind.DibPattern:
   break;
  case BrushKind.DibPatternPt:
   break;
  case BrushKind.Pattern8x8:
   break;
  case BrushKind.DibPattern8x8:
   break;
  case BrushKind.MonoPattern:
   break;
  }
  return brush;
 }

 ObjectType IBrushRecord.GetObjectType() {
  return ObjectType.Brush;
 }

 public int Id {
  get { return id; }
  set { id = value; }
 }

 internal BrushKind Kind {
  get { return kind; }
  set { kind = value; }
 }

 internal Color2 Color1 {
  get { return color1; }
  set { color1 = value; }
 }

 internal Color2 Color2 {
  get { return color2; }
  set { color2 = value; }
 }

 internal HatchStyleCode HatchStyle {
  get { return hatchStyle; }
  set { hatchStyle = value; }
 }
}
