/// <summary>
/// Writes a font component together with its tables.
/// </summary>
internal sealed class FontTableWriter : FontComponent
{
    private PaintStyle cffTable;
    private FontFamilyClass fontFamily;
    private AlignmentKind weightClass;
    private readonly NameTable nameTable;
    private readonly HeadTable2 headerTable;
    private GlyphTable glyphTable;
    private LocaTable locaTable;
    private PostTable postTable;

    /// <summary>
    /// Initializes a new instance for the specified document context.
    /// </summary>
    internal FontTableWriter(DocumentContext3 a) : base(a)
    {
        nameTable = new NameTable(a);
        headerTable = new HeadTable2(a);
        // Glyph and location tables exist only when glyph data is included; the writing later
        // depends on the same setting.
        if (SettingsProvider.IsEnabled())
        {
            glyphTable = new GlyphTable(SettingsProvider);
            locaTable = new LocaTable(SettingsProvider);
        }
    }

    /// <summary>Writes the component and its tables.</summary>
    public override void WriteTo(ContentWriter a)
    {
        a.WriteToken(GetElementName());
        // Registration happens before any content is written.
        a.BeginObject(this);
        a.BeginDictionary();

        a.WriteEntry(StringTable.Lookup(-823297371), StringTable.Lookup(-823297625));
        a.WriteEntry(StringTable.Lookup(-823296428), nameTable.GetReference());
        a.WriteEntry(StringTable.Lookup(-823296437), headerTable.GetReference());

        if (!headerTable.IsDefault())
            a.WriteEntry(StringTable.Lookup(-823296389), StringTable.Lookup(-823296405));

        // A Justify weight class sets alignment on the CFF table, creating it if needed, before the
        // CFF reference is written.
        if (GetWeightClass() == AlignmentKind.Justify)
            GetCffTable().SetHasAlignment(true);

        if (cffTable != null)
            a.WriteEntry(StringTable.Lookup(-823296492), cffTable.GetReference());

        if (fontFamily != FontFamilyClass.None)
            a.WriteEntry(StringTable.Lookup(-823296449), EnumLabels.GetLabel(fontFamily));

        if (weightClass != AlignmentKind.None)
        {
            // The same key as the non-default header value is written here too, so both may be
            // present.
            a.WriteEntry(StringTable.Lookup(-823296389), EnumLabels.GetLabel(weightClass));
        }

        // HasPostTable is checked instead of calling GetPostTable, which would create an empty
        // table.
        if (HasPostTable())
            a.WriteEntry(StringTable.Lookup(-823296471), GetPostTable().GetReference());

        if (SettingsProvider.IsEnabled())
        {
            a.WriteEntry(StringTable.Lookup(-823296295), locaTable.GetReference());
            a.WriteEntry(StringTable.Lookup(-823296311), StringTable.Lookup(-823263954));

            a.WriteToken(StringTable.Lookup(-823263962));
            a.BeginDictionary();
            a.WriteEntry(StringTable.Lookup(-823297371), StringTable.Lookup(-823296268));
            a.WriteEntry(StringTable.Lookup(-823296288), StringTable.Lookup(-823296364), true);
            a.WriteEntry(StringTable.Lookup(-823297201), StringTable.Lookup(-823296324));
            a.WriteEntry(StringTable.Lookup(-823296337), StringTable.Lookup(-823296178), true);
            a.WriteEntry(StringTable.Lookup(-823296131), glyphTable.GetReference());
            a.EndDictionary();
            a.WriteToken(StringTable.Lookup(-823263753));
        }

        // The referenced tables are written only after the main element is closed and flushed.
        a.EndDictionary();
        a.EndObject();

        if (cffTable != null)
            cffTable.WriteTo(a);

        if (HasPostTable())
            GetPostTable().WriteTo(a);

        nameTable.WriteTo(a);
        headerTable.WriteTo(a);

        if (SettingsProvider.IsEnabled())
        {
            glyphTable.WriteTo(a);
            locaTable.WriteTo(a);
        }
    }
    /// <summary>
    /// Gets the name table.
    /// </summary>
    internal NameTable GetNameTable()
    {
        return nameTable;
    }
    /// <summary>
    /// Gets the header table.
    /// </summary>
    internal HeadTable2 GetHeaderTable()
    {
        return headerTable;
    }
    /// <summary>
    /// Gets the font family class.
    /// </summary>
    internal FontFamilyClass GetFontFamily()
    {
        return fontFamily;
    }
    /// <summary>
    /// Sets the font family class.
    /// </summary>
    internal void SetFontFamily(FontFamilyClass a)
    {
        fontFamily = a;
    }

    /// <summary>
    /// Gets the post table, creating it on first use.
    /// </summary>
    internal PostTable GetPostTable()
    {
        // The post table is created on first request, so a call to this getter alone causes the
        // table to be written.
        if (postTable == null)
        {
            postTable = new PostTable(SettingsProvider);
        }

        return postTable;
    }

    /// <summary>
    /// Gets a value indicating whether the post table has been created.
    /// </summary>
    private bool HasPostTable()
    {
        return postTable != null;
    }

    /// <summary>
    /// Gets the CFF table, creating it on first use.
    /// </summary>
    internal PaintStyle GetCffTable()
    {
        if (cffTable == null)
        {
            cffTable = new PaintStyle(SettingsProvider);
        }

        return cffTable;
    }
    /// <summary>
    /// Gets the weight class.
    /// </summary>
    internal AlignmentKind GetWeightClass()
    {
        return weightClass;
    }
    /// <summary>
    /// Sets the weight class.
    /// </summary>
    internal void SetWeightClass(AlignmentKind a)
    {
        weightClass = a;
    }
}
