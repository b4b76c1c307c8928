/*
 * Gathers renderable items and font references for one output object and writes them out. The Add
 * overloads wrap incoming data in elements that AddItem files by display name, and AddReference
 * files fonts by name. WriteTo emits one dictionary that holds an optional number entry, a list of
 * the items' references with an optional file reference at its end, and a section of font entries,
 * and then writes each item after it.
 */
using Aspose.Xps;
internal sealed class PostTable : FontComponent
{
    /// <summary>
    /// Set only by SetFileName and never cleared. It adds the number entry 2 in WriteTo and puts
    /// the file reference at the end of the name list.
    /// </summary>
    private bool hasFileName;
    private string fileName;
    private readonly System.Collections.Generic.SortedList<string, RenderableElement> items = new TableRecordCollection<RenderableElement>();
    private readonly System.Collections.Generic.SortedList<string, StyledFontBase> fonts = new TableRecordCollection<StyledFontBase>();
    internal PostTable(DocumentContext3 context) : base(context)
    {
    }
    /// <summary>
    /// The items are written after the dictionary is closed, as separate writes in the collection's
    /// key order, and they follow the list that names their references.
    /// </summary>
    public override void WriteTo(ContentWriter writer)
    {
        writer.BeginObject(this);
        writer.BeginDictionary();
        if (this.hasFileName)
        {
            writer.WriteIntEntry(StringTable.Lookup(-823297061), 2);
        }
        writer.WriteEntry(StringTable.Lookup(-823297077), this.BuildNameList());
        this.WriteSection((NumberFormatter)writer, StringTable.Lookup(-823297031));
        writer.EndDictionary();
        writer.EndObject();
        foreach (RenderableElement item in this.items.Values)
        {
            item.WriteTo(writer);
        }
    }
    /// <summary>
    /// Writes nothing at all when no font was added, so no empty section appears. Otherwise it
    /// writes the name token, then a dictionary nesting a second dictionary with one entry per
    /// font.
    /// </summary>
    internal void WriteSection(NumberFormatter formatter, string name)
    {
        if (this.fonts.Count == 0)
        {
            return;
        }
        formatter.WriteToken(name);
        formatter.BeginDictionary();
        formatter.WriteToken(StringTable.Lookup(-823297037));
        formatter.BeginDictionary();
        foreach (StyledFontBase font in this.fonts.Values)
        {
            formatter.WriteEntry(string.Format(StringTable.Lookup(-823297049), font.GetName()), font.GetReference());
        }
        formatter.EndDictionary();
        formatter.EndDictionary();
    }
    /// <summary>
    /// Each overload wraps its data, with the parent, in a different element type, and all three go
    /// through AddItem and its duplicate check.
    /// </summary>
    public void Add(ResourceEntry4 entry, ParentContext parent)
    {
        this.AddItem(new TextFieldElement(parent, entry));
    }
    public void Add(CheckBoxData data, ParentContext parent)
    {
        this.AddItem(new BoundsFrame(parent, data));
    }
    public void Add(ArcOperation operation, ParentContext parent)
    {
        this.AddItem(new PdfTextBlock(parent, operation));
    }
    public void SetFileName(OutputName name)
    {
        this.hasFileName = true;
        this.fileName = name.GetReference();
    }
    /// <summary>
    /// Display names must be unique. A second item whose display name is already present throws
    /// ArgumentException rather than replacing the first.
    /// </summary>
    private void AddItem(RenderableElement item)
    {
        item.GetOwner().AddAnnotation(item);
        if (this.items.ContainsKey(item.GetDisplayName()))
        {
            throw new System.ArgumentException(StringTable.Lookup(-823297128));
        }
        this.items.Add(item.GetDisplayName(), item);
    }
    /// <summary>
    /// For two items with references a and b and a file reference f, the result is the opening
    /// string, then "a b f ", then the closing string. Every part is followed by one space.
    /// </summary>
    private string BuildNameList()
    {
        System.Text.StringBuilder builder = new System.Text.StringBuilder(StringTable.Lookup(-823297092));
        foreach (RenderableElement item in this.items.Values)
        {
            builder.Append(item.GetReference());
            builder.Append(' ');
        }
        if (this.hasFileName)
        {
            builder.Append(this.fileName);
            builder.Append(' ');
        }
        builder.Append(StringTable.Lookup(-823297097));
        return builder.ToString();
    }
    /// <summary>
    /// Fonts are keyed by name with no duplicate check, so a font whose name is already present
    /// replaces the stored one.
    /// </summary>
    internal StyledFontBase AddReference(FontInfo info)
    {
        StyledFontBase font = SettingsProvider.GetResources().GetFont(info, true, GetDocumentContext().GetSaveOptions().GetRenderFlags());
        this.fonts[font.GetName()] = font;
        return font;
    }
}
