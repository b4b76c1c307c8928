/*
 * Picks a writer subclass by the font's runtime type, testing in the order shown so the first
 * match wins. Any other font throws UnsupportedFontKindException.
 */
using System.IO;

internal abstract class ContentWriter3 {
  protected FontFile3 source;
  protected Stream stream;

  public static ContentWriter3 Create(FontFile3 font, Stream stream) {
    ContentWriter3 writer;
    if (font is TrueTypeSubsetFont)
      writer = (ContentWriter3) new SubsetFontWriter();
    else if (font is FontFile2)
      writer = (ContentWriter3) new TrueTypeFontWriter();
    else if (font is FontSource)
      writer = (ContentWriter3) new Type1FontWriter();
    else if (font is CffFont)
      writer = (ContentWriter3) new CffFontWriter();
    else
      throw new UnsupportedFontKindException(StringTable.Lookup(-823263917));
    // These are set after construction, so subclasses read them in Write.
    writer.source = font;
    writer.stream = stream;
    return writer;
  }

  public abstract void Write();
}
