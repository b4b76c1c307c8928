internal sealed class TextLineLayout : TextLineBase {
 private bool isEnabled;
 private double lineWidth;
 private double stretchableWidth;
 private ListWindow<SegmentNode> sourceSpans;
 private ListWindow<SegmentNode> spans;
 private double fixedWidth;
 private double offsetX;
 private double offsetY;
 private readonly Extents extents = new Extents();

 public TextLineLayout(double width, ListWindow<SegmentNode> source) {
  sourceSpans = source;
  lineWidth = width;
  TrimSpaces();
  Measure();
 }

 public void Align(TextJustification justification) {
  double width = stretchableWidth + fixedWidth;
  switch (justification) {
  case TextJustification.Left:
   PlaceFrom(0d);
   return;
  case TextJustification.Center:
   PlaceFrom((lineWidth - width) / 2d);
   return;
  case TextJustification.Right:
   PlaceFrom(lineWidth - width);
   return;
  case TextJustification.Justified:
  case TextJustification.JustifiedLow:
  case TextJustification.Distributed:
  case TextJustification.ThaiDistributed:
   Justify();
   return;
  default:
   throw new System.ArgumentOutOfRangeException(StringTable.Lookup(-823298167));
  }
 }

 public ContentNode BuildContent() {
  AppearanceStream stream = new AppearanceStream();
  for (int index = 0; index < spans.GetCount(); index++) {
   SegmentNode segment = spans.GetItem(index);
   stream.AddChild((ContentNode)segment.GetContent());
  }
  stream.SetTransform(new AffineMatrix2());
  stream.GetTransform().Translate((float)OffsetX, (float)OffsetY);
  return stream;
 }

 private void Measure() {
  stretchableWidth = 0d;
  fixedWidth = 0d;
  extents.Reset();
  for (int index = 0; index < spans.GetCount(); index++) {
   SegmentNode segment = spans.GetItem(index);
   extents.MergeMaxima(segment.GetDimensions());
   switch (segment.GetKind()) {
   case OwnerKind.Text:
    fixedWidth += segment.GetWidth();
    break;
   case OwnerKind.Space:
    stretchableWidth += segment.GetWidth();
    break;
   default:
    throw new System.ArgumentOutOfRangeException();
   }
  }
 }

 private void Justify() {
  double scale = (lineWidth - fixedWidth) / stretchableWidth;
  double position = 0d;
  for (int index = 0; index < spans.GetCount(); index++) {
   SegmentNode segment = spans.GetItem(index);
   if (segment.GetKind() == OwnerKind.Space) {
    segment.SetWidth(segment.GetWidth() * scale);
   } else {
    segment.SetWidth(segment.GetWidth());
   }
   segment.SetX(position);
   position += segment.GetTotalWidth();
  }
 }

 private void PlaceFrom(double position) {
  for (int index = 0; index < spans.GetCount(); index++) {
   SegmentNode segment = spans.GetItem(index);
   segment.SetX(position);
   segment.SetWidth(segment.GetWidth());
   position += segment.GetTotalWidth();
  }
 }

 private void TrimSpaces() {
  spans = sourceSpans.Clone();
  while (GetSpans().HasItems() && spans.First().GetKind() != OwnerKind.Text) {
   spans.Advance(1);
  }
  while (GetSpans().HasItems() && spans.Last().GetKind() != OwnerKind.Text) {
   spans.Retreat(1);
  }
 }

 public Dimensions Bounds {
  get { return extents; }
 }

 public bool IsEnabled {
  get { return isEnabled; }
  set { isEnabled = value; }
 }

 public double OffsetY {
  get { return offsetY; }
  set { offsetY = value; }
 }

 public double OffsetX {
  get { return offsetX; }
  set { offsetX = value; }
 }

 public ListWindow<SegmentNode> GetSpans() {
  return spans;
 }

 internal ListWindow<SegmentNode> GetSourceSpans() {
  return sourceSpans;
 }
}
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
