/// <summary>
/// Maps characters to glyph names and back. Forward lookup uses CharMap, a table of names indexed
/// by code. FindGlyphForChar asks the code table for a character's candidate names and returns the
/// first one that the reverse table maps to a nonzero code, else NamedToken.Default. Both the code
/// table and the reverse table are created lazily under their own lock with a double null check.
/// The reverse table is built once from codes 0–255 and cached, so later changes to CharMap do not
/// reach it.
/// </summary>
sealed class GlyphMapper : CharMapBase2, ICharMap
{
 volatile NameIndexMap reverseTable;
 FontSource fontSource;
 CharacterNameMap charMap;
 ITextSplitter codeTable;
 object codeTableLock = new object();
 object reverseTableLock = new object();
 internal GlyphMapper ( FontSource source )
 {
  charMap = new CharacterNameMap();
  fontSource = source;
 }
 internal CharacterNameMap CharMap ( )
 {
  return charMap;
 }
 internal ITextSplitter CodeTable ( )
 {
  if (codeTable == null)
  {
   lock (codeTableLock)
   {
    if (codeTable == null)
    {
     codeTable = NameClassifier.CreateDefault();
    }
   }
  }
  return codeTable;
 }
 internal void CodeTable ( ITextSplitter value )
 {
  codeTable = value;
 }
 public CodePoint GetGlyph ( char c )
 {
  // A code missing from CharMap still yields a NamedToken, one whose name is null.
  return new NamedToken(CharMap().ContainsKey((int)c) ? CharMap()[(int)c] : null);
 }
 public CodePoint GetGlyphWithSource ( GlyphSource2 source, char c )
 {
  throw new System.NotSupportedException();
 }
 public void SetGlyphIndex ( ushort index, char c )
 {
  throw new System.NotSupportedException();
 }
 public char GetCharFromGlyph ( CodePoint glyph )
 {
  NamedToken token = glyph as NamedToken;
  if (token != null)
  {
   return CodeTable().GetReplacement(token.GetName());
  }
  return '\0';
 }
 public CodePoint FindGlyphForChar ( char c )
 {
  int count = CodeTable().GetSourceLength(c);
  for (int i = 0; i < count; i++)
  {
   string name = CodeTable().Split(c, i);
   // A name mapped to code 0 counts as absent, so the search moves on to the next candidate.
   if (ReverseTable().HasKey(name) && ReverseTable()[name] != 0)
   {
    return new NamedToken(name);
   }
  }
  return NamedToken.Default;
 }
 public NameIndexMap ReverseTable ( )
 {
  if (reverseTable == null)
  {
   lock (reverseTableLock)
   {
    if (reverseTable == null)
    {
     NameIndexMap table = new NameIndexMap();
     for (int i = 0; i < 256; i++)
     {
      // The HasKey check keeps the lowest code for a name found at several codes; if codes 65 and
      // 200 share one name, the table keeps 65.
      if (CharMap().ContainsKey(i) && CharMap()[i] != null && !table.HasKey(CharMap()[i]))
      {
       table.AddEntry(CharMap()[i], i);
      }
     }
     reverseTable = table;
    }
   }
  }
  return reverseTable;
 }
}
