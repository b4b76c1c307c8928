/// <summary>
/// Creates finders and writers over the tables of a font file.
/// </summary>
internal sealed class FontReaderFactory : IFinderFactory, IWriterFactory
{
    private FontFile2 fontFile;
    private FeatureWriter firstWriter;
    private FeatureWriter secondWriter;

    public FontReaderFactory(FontFile2 fontFile)
    { 
        this.fontFile = fontFile;
    }

    IExtendedFinder IFinderFactory.CreateFinder(LayoutState state, int index)
    { 
        // The default LayoutState selects the Gpos store and any other state selects the Gsub
        // store; CreateWriter splits on the same test.
        if (state == default(LayoutState))
            return CreateFirstFinder(index, state);
        return CreateSecondFinder(index, state);
    }

    /// <summary>
    /// Creates the writer for the given state, once per state.
    /// </summary>
    public IGlyphWriter CreateWriter(LayoutState state)
    {
        if (state == default(LayoutState))
        {
            // Writers are built on first request and then reused. Every non-default state shares
            // secondWriter, so it was built with whichever non-default state asked first.
            if (firstWriter == null)
                firstWriter = new FeatureWriter(fontFile.Gpos().GetSecondTable(), state, this);
            return firstWriter;
        }
        if (secondWriter == null)
            secondWriter = new FeatureWriter(fontFile.Gsub().GetSecondTable(), state, this);
        return secondWriter;
    }

    private IExtendedFinder CreateFirstFinder(int index, LayoutState state)
    {
        // The index picks an entry from the Gpos store, and that entry's lookup type chooses the
        // finder class.
        LayoutOptions entry = fontFile.Gpos().GetStore()[index];
        switch (entry.LookupType())
        {
            case 1:
                return new HandlerArrayBinder(entry, state);
            case 2:
                return new SlotArrayLoader(entry, state);
            // Types 4 and 6 share one finder class. Types 3, 5, 7 and any other type throw
            // CorruptDataException with the type formatted into the message.
            case 4:
            case 6:
                return new StoreBindingInitializer(entry, state);
            case 8:
                // Only this type here, and types 5 and 6 in CreateSecondFinder, receive the
                // factory itself.
                return new BoundItemsInitializer(entry, state, this);
            default:
                throw new CorruptDataException(string.Format(StringTable.Lookup(-823276922), entry.LookupType()));
        }
    }

    private IExtendedFinder CreateSecondFinder(int index, LayoutState state)
    {
        // The same dispatch over the Gsub store, accepting types 1 to 6 and throwing the same
        // exception for any other.
        LayoutOptions entry = fontFile.Gsub().GetStore()[index];
        switch (entry.LookupType())
        {
            case 1:
                return new ChildItemsBuilder(entry, state);
            case 2:
                return new ChildItemsInitializer(entry, state);
            case 3:
                return new AlternateBuilder(entry, state);
            case 4:
                return new Aspose.Xps.ChildCollectionBuilder(entry, state);
            case 5:
                return new ContextBuilder(entry, state, this);
            case 6:
                return new ChainContextBuilder(entry, state, this);
            default:
                throw new CorruptDataException(string.Format(StringTable.Lookup(-823276922), entry.LookupType()));
        }
    }
}
