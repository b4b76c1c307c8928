/// <summary>
/// Lays out one line of text and space segments within a fixed width: the constructor trims leading
/// and trailing non-Text segments from the window and sums text and space widths, Align then gives
/// each segment its x position, and BuildContent wraps the segments' content in one stream
/// translated by OffsetX and OffsetY.
/// </summary>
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
  // TrimSpaces must run first, since Measure reads spans, which TrimSpaces creates.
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
   // Centering starts at half the spare width; a 100-wide line with 80 of content starts at 10.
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
  // Spaces are scaled so the line fills lineWidth: width 100, text 70 and spaces 10 give a scale
  // of 3, so 70 + 30. With no spaces the quotient may be infinite or NaN, but no segment uses it.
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
  // Leading and trailing non-Text segments are dropped from the working window, so alignment and
  // justification ignore spaces at the edges.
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
