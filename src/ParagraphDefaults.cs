/// <summary>
/// Fixed paragraph defaults: centered alignment, baseline font alignment, East Asian line breaking
/// on, hanging punctuation and right-to-left flow off, zero indent and margins, and new
/// line-spacing and spacing objects. The constructor fills them once into a single static instance,
/// so any change made through Instance() is seen by every caller.
/// </summary>
sealed class ParagraphDefaults : PropertyBag
{
 public ParagraphDefaults ( )
 {
  SetValue(ParagraphProperty.Alignment, TextJustification.Center);
  SetValue(ParagraphProperty.DefaultTabSize, 914400);
  SetValue(ParagraphProperty.IsEastAsianLineBreakAllowed, true);
  SetValue(ParagraphProperty.FontAlignment, BaselineAlignment.Baseline);
  SetValue(ParagraphProperty.IsHangingPunctuationAllowed, false);
  SetValue(ParagraphProperty.TextIdentation, 0);
  SetValue(ParagraphProperty.IsLatinLineBreakAllowed, 0);
  SetValue(ParagraphProperty.LeftMargin, 0);
  SetValue(ParagraphProperty.RightMargin, 0);
  SetValue(ParagraphProperty.RightToLeftFlowDirection, false);
  SetValue(ParagraphProperty.LineSpacing, new LineSpacing());
  SetValue(ParagraphProperty.SpaceAfter, new DocumentScaler());
  SetValue(ParagraphProperty.SpaceBefore, new DocumentScaler());
 }
 static ParagraphDefaults instance = new ParagraphDefaults();
 public static ParagraphDefaults Instance ( )
 {
  return instance;
 }
}
