/// <summary>
/// Turns tokens from a Type2CharStringReader into output. Each operator name is appended to the
/// context text, and integers and reals are pushed on the resources stack. For two particular
/// operators, when the top of the stack is a positive count n, it advances the reader n times and
/// pushes each byte it then sees. After that it appends a fixed string.
/// </summary>
sealed class FieldProcessor : ProcessorBase
{
 int mode;
 public FieldProcessor ( int mode )
 {
  this.mode = mode;
 }
 public FieldProcessor ( ColorPalette palette, int mode ) : base(palette)
 {
  this.mode = mode;
 }
 protected override void ProcessReader ( Node node )
 {
  Type2CharStringReader reader = (Type2CharStringReader)node;
  switch (reader.PeekTokenKind())
  {
  default:
   return;
  case FieldKind.Operator:
  {
   string text = reader.ReadOperatorName();
   if (text == null)
   {
    LogOnce(text);
    return;
   }
   GetContext().Append(text);
   if ((text == StringTable.Lookup(-823271015) || text == StringTable.Lookup(-823271026)) && resources.Top() > 0.0)
   {
    // The count is truncated to a whole number, so a top value of 2.9 reads 2 bytes.
    long num = (long)resources.Top();
    if (num != 0L)
    {
     for (int i = 0; (long)i < num; i++)
     {
      reader.MoveNext();
      resources.Push((double)reader.PeekByte());
     }
    }
    GetContext().Append(StringTable.Lookup(-823269411));
    return;
   }
   break;
  }
  case FieldKind.Integer:
   resources.Push((double)reader.ReadNumber());
   return;
  case FieldKind.Real:
   resources.Push(reader.ReadFixedPoint());
   break;
  }
 }
 protected override Node CreateReader ( GlyphRange range )
 {
  return new Type2CharStringReader(range, mode);
 }
}
