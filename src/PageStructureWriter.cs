/// <summary>
/// Writes a font as a descriptor dictionary object, followed by an optional embedded font-file
/// object and, when SettingsProvider.IsEnabled() is true, an extra one-byte stream. The constructor
/// picks the font-file node from the font's kind. WriteTo emits the descriptor, whose entries
/// reference those nodes, before it fills and writes the nodes themselves. extraStream is created
/// only if the setting is enabled at construction, so the setting must give the same answer when
/// WriteTo and WriteDescriptor run.
/// </summary>
internal sealed class PageStructureWriter: FontComponent
{
  private StyledFontBase font;
  private ContentNode2 fontFile;
  private ContentStreamBuilder extraStream;
  internal PageStructureWriter(DocumentContext3 context, StyledFontBase font): base(context)
  {
    this.font = font;
    // Type1 and Type1C get a LocalizedStringCommand, TrueType gets a StringNode and Type3 gets no
    // font-file node; any other kind throws InvalidOperationException.
    switch (font.GetKind())
    {
      case TextRenderState.Type1:
      case TextRenderState.Type1C:
        fontFile = new LocalizedStringCommand(context, StringTable.Lookup(-823311883));
        break;
      case TextRenderState.TrueType:
        fontFile = new StringNode(context);
        break;
      case TextRenderState.Type3:
        break;
      default:
        throw new System.InvalidOperationException(
          StringTable.Lookup(-823296899));
    }
    if (SettingsProvider.IsEnabled())
    {
      extraStream = new ContentStreamBuilder(context);
    }
  }

  public override void WriteTo(ContentWriter writer)
  {
    WriteDescriptor(writer);
    if (fontFile != null)
    {
      // The font data goes into the node's stream before the node itself is written, so the
      // written object carries the data.
      font.WriteData(fontFile.GetStream());
      fontFile.WriteTo(writer);
    }
    if (SettingsProvider.IsEnabled())
    {
      extraStream.WriteByte((byte)128);
      extraStream.WriteTo(writer);
    }
  }

  private void WriteDescriptor(ContentWriter writer)
  {
    writer.BeginObject(this);
    writer.BeginDictionary();
    writer.WriteEntry(
      StringTable.Lookup(
        -823297371),
      StringTable.Lookup(
        -823296207));
    writer.WriteEntry(
      StringTable.Lookup(
        -823311904),
      string.Format(
        StringTable.Lookup(
          -823297049),
        font.GetDisplayName()));
    writer.WriteIntEntry(
      StringTable.Lookup(
        -823311984),
      80);
    writer.WriteIntEntry(
      StringTable.Lookup(
        -823311993),
      font.GetAscent());
    writer.WriteIntEntry(
      StringTable.Lookup(
        -823311948),
      font.GetDescent());
    writer.WriteIntEntry(
      StringTable.Lookup(
        -823311958),
      font.GetLeading());
    writer.WriteIntEntry(
      StringTable.Lookup(
        -823310763),
      font.GetStyleFlags());
    writer.WriteNumberEntry(
      StringTable.Lookup(
        -823310776),
      font.GetRatio());
    writer.WriteRectangleEntry(
      StringTable.Lookup(
        -823310731),
      font.GetBounds());
    if (SettingsProvider.IsEnabled())
    {
      writer.WriteEntry(
        StringTable.Lookup(
          -823310747),
        extraStream.GetReference());
    }
    if (fontFile != null)
    {
      writer.WriteEntry(
        fontFile.GetKey(),
        fontFile.GetReference());
    }
    writer.EndDictionary();
    writer.EndObject();
  }
}
