using System.Collections.Generic;

/// <summary>
/// Reads the lookups of a layout table's lookup list. A lookup is its type, its flags, the offsets
/// of its subtables (relative to the lookup) and, when flag 16 is set, the index of its mark
/// filtering set. The same type code names different subtables in the glyph positioning and the
/// glyph substitution table, so the reader is made for the table it reads.
/// </summary>
internal sealed class LookupReader
{
    private const int PositioningExtension = 9;

    private const int SubstitutionExtension = 7;

    private readonly LayoutState kind;

    internal LookupReader(LayoutState kind)
    {
        this.kind = kind;
    }

    /// <summary>
    /// Reads the lookup at offset (from the start of the font file); index is its place in the
    /// lookup list. An extension lookup takes the type of the subtables it wraps, and each
    /// extension subtable is replaced by the subtable its 32-bit offset points to.
    /// </summary>
    internal LayoutOptions Read(BinaryInput input, long offset, int index)
    {
        input.Seek(offset);
        int lookupType = input.ReadUInt16();
        ushort flags = input.ReadUInt16();
        List<ushort> subtableOffsets = BinaryRecord.ReadUShortList(input);
        int markFilteringSet = (flags & 16) != 0 ? input.ReadUInt16() : 0;

        List<ShapeElement> subtables = new List<ShapeElement>(subtableOffsets.Count);
        int extensionType = kind == LayoutState.Positioning ? PositioningExtension : SubstitutionExtension;
        int resolvedType = lookupType;
        foreach (ushort subtableOffset in subtableOffsets)
        {
            long position = offset + subtableOffset;
            int type = lookupType;
            input.Seek(position);
            int format = input.ReadUInt16();
            if (lookupType == extensionType)
            {
                type = input.ReadUInt16();
                position += input.ReadUInt32();
                input.Seek(position);
                format = input.ReadUInt16();
                resolvedType = type;
            }
            ShapeElement subtable = CreateSubtable(type, position, format);
            // A lookup type with no reader keeps no subtables; the finder factory reports the type.
            if (subtable != null)
            {
                subtables.Add(BinaryRecord.ReadRecord<ShapeElement>(subtable, input));
            }
        }

        return new LayoutOptions(resolvedType, new PackedFlags(flags), subtables, markFilteringSet, index);
    }

    private ShapeElement CreateSubtable(int type, long offset, int format)
    {
        if (kind == LayoutState.Positioning)
        {
            switch (type)
            {
                case 1:
                    return format == 1 ? new StyleRecord(offset, format) : Unsupported(offset);
                case 2:
                    return format == 2 ? new RecordDescriptor(offset, format) : Unsupported(offset);
                case 4:
                // Mark-to-base and mark-to-mark subtables share one layout.
                case 6:
                    return format == 1 ? new ItemSource(offset, format) : Unsupported(offset);
                case 7:
                    return CreateContext(offset, format);
                case 8:
                    return CreateChainContext(offset, format);
                default:
                    return null;
            }
        }
        switch (type)
        {
            case 1:
                return format == 2 ? new FontFile(offset, format) : Unsupported(offset);
            case 2:
            // Multiple and alternate substitutions share one layout: a coverage and a glyph list
            // per covered glyph.
            case 3:
                return format == 1 ? new TableSection(offset, format) : Unsupported(offset);
            case 4:
                return format == 1 ? new IndexedTable2(offset, format) : Unsupported(offset);
            case 5:
                return CreateContext(offset, format);
            case 6:
                return CreateChainContext(offset, format);
            default:
                return null;
        }
    }

    /// <summary>
    /// Context and chained context subtables are laid out alike in both tables.
    /// </summary>
    private static ShapeElement CreateContext(long offset, int format)
    {
        switch (format)
        {
            case 1:
            case 2:
                return new ContextSubtable(offset, format);
            case 3:
                return new CoverageContextSubtable(offset, format);
            default:
                return Unsupported(offset);
        }
    }

    private static ShapeElement CreateChainContext(long offset, int format)
    {
        switch (format)
        {
            case 1:
                return new GlyphChainSubtable(offset, format);
            case 2:
                return new EntryRecord(offset, format);
            case 3:
                return new CoverageChainSubtable(offset, format);
            default:
                return Unsupported(offset);
        }
    }

    private static ShapeElement Unsupported(long offset)
    {
        return new UnsupportedSubtable(offset);
    }
}
