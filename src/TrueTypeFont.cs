/*
 * Reads one font from a TrueType file or collection and turns its tables into a FontMetrics2,
 * lists the names of the fonts it holds, or writes a smaller font that keeps only chosen glyphs.
 * State is shared through instance fields: each entry point creates a new reader, calls SelectFont
 * to fill the table directory, and then calls Load methods that seek to a table and store the
 * parsed result. Those fields are replaced by the next call, so one instance serves one call at a
 * time. Subsetting loads the tables, lets GlyphSubsetter rebuild the glyph data into memory
 * streams, patches the glyph counts, and then WriteFont writes the directory, the table data and
 * the directory again with final offsets.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;

/// <summary>
/// Reads TrueType fonts and font collections and writes font subsets.
/// </summary>
internal sealed class TrueTypeFont
{
    /// <summary>
    /// Reader of the current font data.
    /// </summary>
    private FontReader reader;
    /// <summary>
    /// Table directory of the current font.
    /// </summary>
    private TableRecordCollection<FileHeader> tables;
    /// <summary>
    /// Parsed head table. Its indexToLocFormat chooses short or long offsets for GlyphSubsetter,
    /// and CreateMetrics reads its bounds and style.
    /// </summary>
    private HeadTable3 head;
    /// <summary>
    /// Its checksum field is passed to GlyphSource as a count, and subsetting overwrites it with
    /// the new glyph count before the table is written.
    /// </summary>
    private TableHeader horizontalHeader;
    /// <summary>
    /// numGlyphs is passed to GlyphSource and replaced by the subset glyph count before writing.
    /// </summary>
    private MaxpTable maxp;
    private NameTable2 names;
    private Os2Table os2;
    /// <summary>
    /// Built by LoadGlyphSource, which requires horizontalHeader and maxp to be loaded first.
    /// </summary>
    private GlyphSource glyphSource;
    private CharacterMapTable characterMap;
    /// <summary>
    /// Loaded only by UpdateFont and by subsetting with optional tables; it stays null until
    /// LoadPostTable runs.
    /// </summary>
    private LzwCodeTable post;
    /// <summary>
    /// Created anew by each WriteFont call over the caller's output stream.
    /// </summary>
    private FontWriter writer;
    /// <summary>
    /// Three streams produced by GlyphSubsetter, kept here so that WriteTables can emit them as
    /// table data.
    /// </summary>
    private MemoryStream locaStream;
    private MemoryStream glyphStream;
    private MemoryStream recordStream;
    /// <summary>
    /// Number of fonts in a collection.
    /// </summary>
    private int fontCount;
    /// <summary>
    /// Offsets of the fonts in a collection by their full names.
    /// </summary>
    private readonly IDictionary<string, uint> fontOffsets;
    /// <summary>
    /// Offsets of the fonts in a collection.
    /// </summary>
    private uint[] collectionOffsets;

    /// <summary>
    /// Tags written to every subset when the source has them; CollectTables keeps this order for
    /// the output records.
    /// </summary>
    private static readonly string[] RequiredTables = new string[]
    {
        StringTable.Lookup(-823266319), StringTable.Lookup(-823266326), StringTable.Lookup(-823266416),
        StringTable.Lookup(-823266401), StringTable.Lookup(-823267239), StringTable.Lookup(-823267208),
        StringTable.Lookup(-823266396), StringTable.Lookup(-823267257), StringTable.Lookup(-823267246)
    };

    /// <summary>
    /// Tags added after the required ones only when includeOptional is set.
    /// </summary>
    private static readonly string[] OptionalTables = new string[]
    {
        StringTable.Lookup(-823266370), StringTable.Lookup(-823266427), StringTable.Lookup(-823266308),
        StringTable.Lookup(-823266381)
    };

    /// <summary>
    /// Indexed by the number of output table records (0 to 20). For counts 1 to 20 each value is
    /// the floor of log2 of the count, e.g. 9 records give 3.
    /// </summary>
    private static readonly int[] EntrySelectors = new int[]
    {
        0, 0, 1, 1, 2, 2, 2, 2, 3, 3, 3, 3, 3, 3, 3, 3, 4, 4, 4, 4, 4
    };

    public TrueTypeFont()
    {
        // Created once per instance, so names from earlier collection reads stay; a later font
        // with the same full name replaces the stored offset.
        fontOffsets = DictionaryFactory.Create<uint>();
    }

    public FontMetrics2 ReadFont(FontData source, string name)
    {
        // The stream is disposed after reading, but the metrics keep the source itself, so later
        // calls such as UpdateFont or WriteSubset can reopen it.
        using (Stream stream = source.OpenStream())
        {
            FontMetrics2 metrics = ReadFontFromStream(stream, name);
            metrics.SetFontFile(source);
            return metrics;
        }
    }

    internal FontMetrics2 ReadFontFromPath(string path, string name)
    {
        return ReadFont(new StringFontSource(path), name);
    }

    internal FontMetrics2 ReadFontFromBytes(byte[] data, string name)
    {
        return ReadFont(new ByteArrayFontSource(data), name);
    }

    /// <summary>
    /// Order matters: LoadGlyphSource checks that horizontalHeader and maxp are loaded, and
    /// CreateMetrics reads every field loaded here. The post table is not read on this path.
    /// </summary>
    internal FontMetrics2 ReadFontFromStream(Stream stream, string name)
    {
        reader = new FontReader(stream);
        SelectFont(name);
        LoadHeadTable();
        LoadNameTable();
        LoadOs2Table();
        LoadHorizontalHeader();
        LoadMaxpTable();
        LoadGlyphSource();
        LoadCharacterMap();
        return CreateMetrics();
    }

    /// <summary>
    /// Reopens the font file, finds the font by its full name, and copies two fields of the post
    /// table onto the existing metrics.
    /// </summary>
    public void UpdateFont(FontMetrics2 font)
    {
        using (Stream stream = font.GetFontFile().OpenStream())
        {
            reader = new FontReader(stream);
            SelectFont(font.GetFullName());
            LoadPostTable();
            if (post != null)
            {
                font.SetMaxGlyphIndex(post.flags);
                font.SetAscender(post.reserved);
            }
        }
    }

    internal ResourceEntry[] ReadFontCollectionFromPath(string path)
    {
        return ReadFontCollection(new StringFontSource(path));
    }

    /// <summary>
    /// Returns an empty array for a missing source, hidden entries for every font of a collection,
    /// visible entries for a single font, and null when the data is neither.
    /// </summary>
    internal ResourceEntry[] ReadFontCollection(FontData source)
    {
        if (!source.Exists())
        {
            return new ResourceEntry[0];
        }
        using (Stream stream = source.OpenStream())
        {
            reader = new FontReader(stream);
            if (ReadCollectionHeader())
            {
                ResourceEntry[] entries = ReadCollectionFonts();
                foreach (ResourceEntry entry in entries)
                {
                    entry.SetContent(source);
                    entry.SetHidden(true);
                }
                return entries;
            }
            // ReadCollectionHeader has moved the stream, but ReadTableDirectory seeks back to the
            // given offset itself.
            if (ReadTableDirectory(0))
            {
                LoadNameTable();
                ResourceEntry[] entries = names.GetResources();
                foreach (ResourceEntry entry in entries)
                {
                    entry.SetContent(source);
                    entry.SetHidden(false);
                }
                return entries;
            }
            return null;
        }
    }

    [TableLoad(true)]
    internal void WriteSubset(FontMetrics2 font, SortedList<int, int> characterCodes, SortedList<int, int> glyphMap, Stream output, bool includeOptional, bool copyWhole)
    {
        if (font == null)
        {
            throw new ArgumentNullException(StringTable.Lookup(-823227775));
        }
        if (glyphMap == null)
        {
            throw new ArgumentNullException(StringTable.Lookup(-823227718));
        }
        if (output == null)
        {
            throw new ArgumentNullException(StringTable.Lookup(-823227729));
        }
        using (Stream fontStream = font.GetFontFile().OpenStream())
        {
            reader = new FontReader(fontStream);
            SelectFont(font.GetFullName());
            // Whole copies and fixed-pitch fonts skip subsetting; a second stream over the same
            // source is copied byte for byte to output.
            if (copyWhole || font.IsFixedPitch())
            {
                using (Stream source = font.GetFontFile().OpenStream())
                {
                    ImageStreamHelper.CopyStream(source, output);
                    return;
                }
            }
            LoadHeadTable();
            LoadHorizontalHeader();
            LoadMaxpTable();
            LoadGlyphSource();
            if (includeOptional)
            {
                LoadCharacterMap();
                LoadPostTable();
            }
            // An indexToLocFormat of 0 means short offsets; any other value is treated as long.
            bool shortOffsets = head.indexToLocFormat == 0;
            GlyphSubsetter subsetter = new GlyphSubsetter(reader, shortOffsets);
            ushort glyphCount = (ushort)subsetter.SubsetGlyphs(
                RequireTable(StringTable.Lookup(-823267257)),
                RequireTable(StringTable.Lookup(-823267246)),
                glyphSource,
                glyphMap);
            // A count that differs from glyphMap means the subsetter did not produce every
            // requested glyph, so nothing is written.
            if (glyphCount != glyphMap.Count)
            {
                throw new InvalidOperationException(StringTable.Lookup(-823227744));
            }
            locaStream = subsetter.GetLocaStream();
            glyphStream = subsetter.GetGlyphStream();
            recordStream = subsetter.GetRecordStream();
            // The rewritten tables must hold the subset count, not the count of the source font.
            maxp.numGlyphs = glyphCount;
            horizontalHeader.checksum = glyphCount;
            if (includeOptional)
            {
                characterMap.AddMappingTable(characterCodes);
                post.ResetAndRemap(glyphMap);
            }
            WriteFont(includeOptional, output);
        }
    }

    [TableLoad(true)]
    internal Dictionary<int, GlyphFactory> MapGlyphs(FontMetrics2 font, SortedList<int, int> glyphs, int startIndex)
    {
        if (font == null)
        {
            throw new ArgumentNullException(StringTable.Lookup(-823227524));
        }
        if (glyphs == null)
        {
            throw new ArgumentNullException(StringTable.Lookup(-823227535));
        }
        using (Stream stream = font.GetFontFile().OpenStream())
        {
            reader = new FontReader(stream);
            SelectFont(font.GetFullName());
            LoadHeadTable();
            GlyphSubsetter subsetter = new GlyphSubsetter(reader, head.indexToLocFormat == 0);
            return subsetter.BuildGlyphMap(
                RequireTable(StringTable.Lookup(-823267257)),
                RequireTable(StringTable.Lookup(-823267246)),
                glyphs,
                startIndex);
        }
    }

    /// <summary>
    /// Throws through SeekToTable when the table is absent; otherwise replaces post.
    /// </summary>
    private void LoadPostTable()
    {
        SeekToTable(StringTable.Lookup(-823266381));
        post = new LzwCodeTable(reader);
    }

    /// <summary>
    /// Reads the offset table and returns the number of tables, or -1 for an unknown format.
    /// </summary>
    [TableLoad(true)]
    private int ReadOffsetTable()
    {
        // The 4-byte version must be one of two accepted values; anything else yields -1 so
        // callers report an unknown format.
        switch (reader.ReadInt32())
        {
            case 65536:
            case 1330926671:
                ushort tableCount = reader.ReadUInt16();
                // Skips the three 16-bit search fields, which leaves the stream at the first table
                // record.
                reader.ReadUInt16();
                reader.ReadUInt16();
                reader.ReadUInt16();
                return tableCount;
        }
        return -1;
    }

    [TableLoad(true)]
    private void SelectFont(string name)
    {
        if (ReadCollectionHeader())
        {
            ReadCollectionFonts();
            uint offset = fontOffsets[name];
            if (!ReadTableDirectory((int)offset))
            {
                throw new InvalidOperationException(StringTable.Lookup(-823227542));
            }
        }
        else if (!ReadTableDirectory(0))
        {
            throw new InvalidOperationException(StringTable.Lookup(-823227637));
        }
    }

    private bool ReadTableDirectory(int offset)
    {
        // Offsets are absolute within the stream.
        reader.GetStream().Position = offset;
        int tableCount = ReadOffsetTable();
        // A count of zero is treated like an unknown format.
        if (tableCount <= 0)
        {
            return false;
        }
        tables = new TableRecordCollection<FileHeader>();
        for (int i = 0; i < tableCount; i++)
        {
            FileHeader record = new FileHeader(reader);
            tables.Add(record.Signature, record);
        }
        return true;
    }

    private void LoadHeadTable()
    {
        SeekToTable(StringTable.Lookup(-823266319));
        head = new HeadTable3(reader);
    }

    private void LoadHorizontalHeader()
    {
        SeekToTable(StringTable.Lookup(-823266326));
        horizontalHeader = new TableHeader(reader);
    }

    private void LoadMaxpTable()
    {
        SeekToTable(StringTable.Lookup(-823266416));
        maxp = new MaxpTable(reader);
    }

    [TableLoad(true)]
    private void LoadNameTable()
    {
        SeekToTable(StringTable.Lookup(-823266427));
        // The start of the table is passed on because the string offsets inside it are relative to
        // it.
        int tableOffset = (int)reader.GetStream().Position;
        ParseNameTable(tableOffset);
    }

    private void LoadOs2Table()
    {
        SeekToTable(StringTable.Lookup(-823266370));
        os2 = new Os2Table(reader);
    }

    [TableLoad(true)]
    private void LoadGlyphSource()
    {
        // These guards enforce the load order, since GlyphSource needs counts from both tables.
        if (horizontalHeader == null)
        {
            throw new InvalidOperationException(StringTable.Lookup(-823227440));
        }
        if (maxp == null)
        {
            throw new InvalidOperationException(StringTable.Lookup(-823227420));
        }
        SeekToTable(StringTable.Lookup(-823266401));
        glyphSource = new GlyphSource(reader, horizontalHeader.checksum, maxp.numGlyphs);
    }

    private void LoadCharacterMap()
    {
        SeekToTable(StringTable.Lookup(-823266308));
        characterMap = new CharacterMapTable(reader);
    }

    /// <summary>
    /// Builds the font metrics from the loaded tables.
    /// </summary>
    private FontMetrics2 CreateMetrics()
    {
        // Copies values from head, hhea-style header, OS/2 and name tables into the metrics, then
        // chooses ascent, descent and line height from whichever source looks plausible.
        FontMetrics2 font = new FontMetrics2();
        font.SetHeight((int)head.unitsPerEm);
        font.SetStrikeoutPos((int)head.xMin);
        font.SetStrikeoutThickness((int)head.yMin);
        font.SetSuperscriptY((int)head.xMax);
        font.SetSubscriptY((int)head.yMax);
        // When this table is present the font is marked fixed pitch, and the symbol flag comes
        // from a value read at its start.
        FileHeader glyphTable = FindTable(StringTable.Lookup(-823267219));
        if (glyphTable != null)
        {
            font.SetFixedPitch(true);
            reader.GetStream().Position = glyphTable.Offset;
            GlyphReader glyphReader = new GlyphReader(reader);
            font.SetSymbol(glyphReader.ReadFlag());
        }
        // The plausible range runs from height/1.8 to height*1.8. With unitsPerEm 2048 it is about
        // 1137.8 to 3686.4, so a win height of 2500 passes and 4000 fails.
        float lower = font.GetHeight() / 1.8f;
        float upper = font.GetHeight() * 1.8f;
        int typoHeight = os2.typoAscender - os2.typoDescender;
        int winHeight = os2.winAscent + os2.winDescent;
        bool winHeightPlausible = winHeight < upper && winHeight > lower;
        font.ReadNameTable(names);
        // Horizontal header values are used when both typo values are zero or the win height is
        // out of range.
        bool useHorizontalHeader = os2.typoAscender == 0 && os2.typoDescender == 0 || !winHeightPlausible;
        font.SetLeftBearing(!useHorizontalHeader ? os2.winAscent : horizontalHeader.majorVersion);
        font.SetRightBearing(useHorizontalHeader ? -horizontalHeader.minorVersion : os2.winDescent);
        // For a fixed-pitch font using OS/2 values the advance is the win height; otherwise it is
        // the two header fields subtracted plus the header's flags value.
        font.SetAdvance(!useHorizontalHeader && font.IsFixedPitch()
            ? os2.winAscent + os2.winDescent
            : horizontalHeader.majorVersion - horizontalHeader.minorVersion + horizontalHeader.flags);
        // When a positive typo descender, the typo height, the win height and the advance all fail
        // the range test, the head bounds supply the values and also reset the height.
        if (os2.typoDescender > 0
            && (typoHeight > upper || typoHeight < lower)
            && !winHeightPlausible
            && (font.GetAdvance() == 0 || font.GetAdvance() > upper || font.GetAdvance() < lower))
        {
            font.SetLeftBearing((int)head.yMax);
            font.SetRightBearing(-head.yMin);
            font.SetAdvance(font.GetLeftBearing() + font.GetRightBearing());
            font.SetHeight(font.GetAdvance());
        }
        else if (horizontalHeader.minorVersion > 0)
        {
            font.SetLeftBearing((int)head.yMax);
            font.SetRightBearing(-head.yMin);
            font.SetAdvance(font.GetLeftBearing() + font.GetRightBearing());
        }
        // Negated atan2 of two header fields, converted to degrees; e.g. equal fields of 1 give
        // -45.
        font.SetPointSize((float)(-Math.Atan2(horizontalHeader.macStyle, horizontalHeader.yMax) * 180d / Math.PI));
        font.SetCapHeight((int)os2.strikeoutSize);
        font.SetXHeight((int)os2.strikeoutPosition);
        font.SetUnderlinePos((int)os2.subscriptYSize);
        font.SetUnderlineThickness((int)os2.subscriptYOffset);
        font.SetBaseline((int)os2.superscriptYSize);
        font.SetStemWidth((int)os2.superscriptYOffset);
        // An fsSelection of 0 falls back to the style stored in head.
        font.SetStyle(os2.fsSelection == 0 ? head.GetStyle() : os2.GetStyle());
        font.SetTableData(os2.panose);
        font.SetMinGlyphIndex(os2.familyClass);
        // The style name can add Bold or Italic to the style taken from the tables, but never
        // removes either.
        if (ImageStreamHelper.Contains(font.GetStyleName(), StringTable.Lookup(-823271404), true))
        {
            font.SetStyle(font.GetStyle() | FontStyle.Bold);
        }
        if (ImageStreamHelper.Contains(font.GetStyleName(), StringTable.Lookup(-823227458), true))
        {
            font.SetStyle(font.GetStyle() | FontStyle.Italic);
        }
        font.SetItalicAngle((int)os2.capHeight);
        font.SetWeight((int)os2.xHeight);
        font.SetCharMap(characterMap.GetSubtableFor(glyphSource));
        font.SetGlyphSet(characterMap);
        // Embedded is true only when bit value 4 of fsType is set and bit value 8 is clear.
        font.SetEmbedded((os2.fsType & 4) != 0 && (os2.fsType & 8) == 0);
        return font;
    }

    private void SeekToTable(string tag)
    {
        // Throws for an absent table, so each Load method fails rather than reading from a wrong
        // position.
        FileHeader record = RequireTable(tag);
        reader.GetStream().Position = record.Offset;
    }

    [TableLoad(true)]
    internal FileHeader RequireTable(string tag)
    {
        FileHeader record = FindTable(tag);
        if (record == null)
        {
            // The message is formatted with the missing tag.
            throw new InvalidOperationException(string.Format(StringTable.Lookup(-823227475), tag));
        }
        return record;
    }

    internal FileHeader FindTable(string tag)
    {
        FileHeader record;
        // Returns null when the tag is absent; callers choose between skipping and throwing.
        tables.TryGetValue(tag, out record);
        return record;
    }

    internal byte[] ReadTableBytes(string tag)
    {
        // Leaves the reader positioned just after the table data.
        FileHeader record = RequireTable(tag);
        reader.GetStream().Position = record.Offset;
        return reader.ReadBytes(record.Length);
    }

    /// <summary>
    /// Writes the offset table and the table records; returns the position where the table data starts.
    /// </summary>
    private int WriteTableDirectory(bool includeOptional)
    {
        // Writes the version, the record count and the three search fields, then one 16-byte
        // record per table found.
        writer.WriteInt32(65536);
        List<FileHeader> records = new List<FileHeader>();
        CollectTables(RequiredTables, records);
        if (includeOptional)
        {
            CollectTables(OptionalTables, records);
        }
        writer.WriteUInt16(records.Count);
        // E.g. 9 records: entrySelector 3, searchRange 8*16 = 128, rangeShift 9*16 - 128 = 16.
        int entrySelector = EntrySelectors[records.Count];
        int searchRange = (1 << entrySelector) * 16;
        writer.WriteUInt16(searchRange);
        writer.WriteUInt16(entrySelector);
        int rangeShift = records.Count * 16 - searchRange;
        writer.WriteUInt16(rangeShift);
        // Table data starts after the 12-byte header and one 16-byte record per table.
        int dataStart = (int)writer.GetStream().Position + records.Count * 16;
        foreach (FileHeader record in records)
        {
            // The first call writes offsets from the source; WriteFont calls this again after
            // WriteTables has updated each record.
            record.WriteTo(writer);
        }
        return dataStart;
    }

    private void CollectTables(string[] tags, List<FileHeader> records)
    {
        // Tags the source lacks are skipped, so the record count matches the tables actually
        // written.
        foreach (string tag in tags)
        {
            FileHeader record = FindTable(tag);
            if (record != null)
            {
                records.Add(record);
            }
        }
    }

    private void WriteTables(bool includeOptional)
    {
        // Rebuilt tables go through WriteTable, which sets new offset, length and checksum and
        // throws if the source lacked the tag. Copied tables keep their source length and
        // checksum, and an absent one is skipped.
        CopyTable(StringTable.Lookup(-823266319));
        WriteTable(StringTable.Lookup(-823266326), horizontalHeader.ToStream());
        WriteTable(StringTable.Lookup(-823266416), maxp.ToStream());
        WriteTable(StringTable.Lookup(-823266401), recordStream);
        CopyTable(StringTable.Lookup(-823267239));
        CopyTable(StringTable.Lookup(-823267208));
        CopyTable(StringTable.Lookup(-823266396));
        WriteTable(StringTable.Lookup(-823267257), locaStream);
        WriteTable(StringTable.Lookup(-823267246), glyphStream);
        if (includeOptional)
        {
            CopyTable(StringTable.Lookup(-823266370));
            CopyTable(StringTable.Lookup(-823266427));
            WriteTable(StringTable.Lookup(-823266308), characterMap.ToStream());
            WriteTable(StringTable.Lookup(-823266381), post.ToStream());
        }
    }

    private void WriteTable(string tag, MemoryStream data)
    {
        FileHeader record = RequireTable(tag);
        record.Offset = (int)writer.GetStream().Position;
        // GetBuffer may be longer than the data, so only Length bytes are written and checksummed.
        writer.Write(data.GetBuffer(), 0, (int)data.Length);
        record.CheckSum = FileHeader.ComputeChecksum(data.GetBuffer(), 0, (int)data.Length);
        record.Length = (int)data.Length;
        // Pads the output to a multiple of 4 bytes so that the next table starts aligned.
        PadOutput();
    }

    private void CopyTable(string tag)
    {
        FileHeader record = FindTable(tag);
        if (record == null)
        {
            return;
        }
        // The source offset must be read before the record's Offset is replaced by the output
        // position.
        reader.GetStream().Position = record.Offset;
        byte[] data = reader.ReadBytes(record.Length);
        record.Offset = (int)writer.GetStream().Position;
        writer.Write(data, 0, data.Length);
        PadOutput();
    }

    private void PadOutput()
    {
        ImageStreamHelper.PadToMultiple(writer.GetStream(), 4);
    }

    /// <summary>
    /// Reads the header of a font collection; returns false if the data is not a collection.
    /// </summary>
    private bool ReadCollectionHeader()
    {
        // Always reads from the start of the stream, whatever the current position.
        reader.GetStream().Position = 0L;
        if (new string(reader.ReadChars(4)) != StringTable.Lookup(-823266357))
        {
            return false;
        }
        int version = reader.ReadInt32();
        switch (version)
        {
            case 65536:
            case 131072:
                fontCount = reader.ReadInt32();
                Stream stream = reader.GetStream();
                // Each font offset takes 4 bytes, so a count larger than the remaining bytes
                // divided by 4 cannot be valid.
                if (fontCount < 0 || fontCount > (stream.Length - stream.Position) / 4)
                {
                    throw new InvalidOperationException(StringTable.Lookup(-823228291));
                }
                collectionOffsets = new uint[fontCount];
                for (int i = 0; i < fontCount; i++)
                {
                    collectionOffsets[i] = reader.ReadUInt32();
                }
                // The version 2 header has three more 32-bit fields after the offsets, which are
                // skipped.
                if (131072 == version)
                {
                    reader.ReadUInt32();
                    reader.ReadUInt32();
                    reader.ReadUInt32();
                }
                return true;
        }
        return false;
    }

    [TableLoad(true)]
    private ResourceEntry[] ReadCollectionFonts()
    {
        // Relies on ReadCollectionHeader having set fontCount and collectionOffsets.
        if (fontCount <= 0)
        {
            throw new InvalidOperationException(StringTable.Lookup(-823228291));
        }
        List<ResourceEntry> entries = new List<ResourceEntry>();
        for (int fontIndex = 0; fontIndex < fontCount; fontIndex++)
        {
            // Collection offsets are absolute, so each font's offset table is read from there.
            reader.GetStream().Position = collectionOffsets[fontIndex];
            int tableCount = ReadOffsetTable();
            if (tableCount <= 0)
            {
                throw new InvalidOperationException(StringTable.Lookup(-823228291));
            }
            for (int tableIndex = 0; tableIndex < tableCount; tableIndex++)
            {
                FileHeader record = new FileHeader(reader);
                // Only the naming table of each font is parsed; the other records are read past.
                if (record.Signature == StringTable.Lookup(-823266427))
                {
                    int tableOffset = record.Offset;
                    reader.GetStream().Position = tableOffset;
                    ParseNameTable(tableOffset);
                    foreach (string fullName in names.GetAllNames(NameId.FullName))
                    {
                        // Every full name of this font maps to its offset, which SelectFont later
                        // looks up.
                        fontOffsets[fullName] = collectionOffsets[fontIndex];
                    }
                    ResourceEntry[] fontEntries = names.GetResources();
                    if (fontEntries != null)
                    {
                        entries.AddRange(fontEntries);
                    }
                }
            }
        }
        return entries.ToArray();
    }

    /// <summary>
    /// Parses the naming table that starts at the given offset.
    /// </summary>
    [TableLoad(true)]
    private void ParseNameTable(int tableOffset)
    {
        // Only naming table format 0 is accepted; other formats throw.
        if (reader.ReadUInt16() != 0)
        {
            throw new InvalidOperationException(StringTable.Lookup(-823228319));
        }
        ushort recordCount = reader.ReadUInt16();
        ushort storageOffset = reader.ReadUInt16();
        // Replaces names, so after a collection scan it holds the last parsed font's names.
        names = new NameTable2();
        for (int i = 0; i < recordCount; i++)
        {
            int platformId = reader.ReadUInt16();
            int encodingId = reader.ReadUInt16();
            int languageId = reader.ReadUInt16();
            int nameId = reader.ReadUInt16();
            int length = reader.ReadUInt16();
            int offset = reader.ReadUInt16();
            // Each platform and encoding pair chooses a decoder; unsupported pairs leave it null
            // and the record is skipped.
            Encoding encoding = null;
            switch (platformId)
            {
                case 0:
                    encoding = Encoding.BigEndianUnicode;
                    break;
                case 1:
                    if (encodingId == 2)
                    {
                        encoding = Encoding.GetEncoding(StringTable.Lookup(-823277132));
                    }
                    else if (encodingId == 0 || encodingId == 1 || encodingId == 3 || encodingId == 25)
                    {
                        // Code page 1252 is used for Macintosh encoding ids 0, 1, 3 and 25.
                        encoding = Encoding.GetEncoding(1252);
                    }
                    break;
                case 3:
                    if (encodingId == 4)
                    {
                        encoding = Encoding.GetEncoding(StringTable.Lookup(-823277132));
                    }
                    else if (encodingId == 0 || encodingId == 1 || encodingId == 10)
                    {
                        encoding = Encoding.BigEndianUnicode;
                    }
                    else
                    {
                        encoding = Encoding.GetEncoding(StringTable.Lookup(-823275538));
                    }
                    break;
            }
            if (encoding != null)
            {
                // The string data lies elsewhere in the table, so the record position is saved and
                // restored at the end.
                int position = (int)reader.GetStream().Position;
                // String offsets are relative to the storage area, which itself is relative to the
                // table start.
                reader.GetStream().Position = tableOffset + storageOffset + offset;
                byte[] data = reader.ReadBytes(length);
                string value;
                if (encoding.BodyName == StringTable.Lookup(-823277132))
                {
                    // For this encoding zero bytes are removed before decoding, e.g. 00 41 00 42
                    // becomes 41 42.
                    byte[] packed = new byte[data.Length];
                    int packedLength = 0;
                    foreach (byte item in data)
                    {
                        if (item != 0)
                        {
                            packed[packedLength++] = item;
                        }
                    }
                    value = encoding.GetString(packed, 0, packedLength);
                }
                else
                {
                    value = encoding.GetString(data);
                }
                // The first record for a name id and language wins; later duplicates are ignored.
                if (names.GetName((NameId)nameId, languageId) == null)
                {
                    names.SetName((NameId)nameId, languageId, value);
                }
                reader.GetStream().Position = position;
            }
        }
    }

    private void WriteFont(bool includeOptional, Stream output)
    {
        writer = new FontWriter(output);
        // The first directory only reserves space; the table data is written at dataStart, and the
        // directory is then rewritten at position 0 with the offsets, lengths and checksums that
        // WriteTables set.
        int dataStart = WriteTableDirectory(includeOptional);
        writer.GetStream().Position = dataStart;
        WriteTables(includeOptional);
        writer.GetStream().Position = 0L;
        WriteTableDirectory(includeOptional);
    }

    internal void ExportGlyphTable(FontMetrics2 font, Stream output)
    {
        if (font == null)
        {
            throw new ArgumentNullException(StringTable.Lookup(-823228356));
        }
        if (output == null)
        {
            throw new ArgumentNullException(StringTable.Lookup(-823228367));
        }
        // Only fixed-pitch fonts qualify, i.e. those in which CreateMetrics found the table read
        // here.
        if (!font.IsFixedPitch())
        {
            throw new InvalidOperationException(StringTable.Lookup(-823228374));
        }
        using (Stream stream = font.GetFontFile().OpenStream())
        {
            reader = new FontReader(stream);
            SelectFont(font.GetFullName());
            FileHeader record = FindTable(StringTable.Lookup(-823267219));
            if (record == null)
            {
                throw new InvalidOperationException(StringTable.Lookup(-823228166));
            }
            // Copies the raw bytes of that table unchanged to output.
            reader.GetStream().Position = record.Offset;
            byte[] data = new byte[record.Length];
            reader.GetStream().Read(data, 0, data.Length);
            output.Write(data, 0, data.Length);
        }
    }
}
