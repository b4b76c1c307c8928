/*
 * Holds a font's tables keyed by integer tag, together with a version value and a raw byte array,
 * and writes them out as a table directory followed by the table bytes. Write picks an order for
 * the tags, lays out an offset for each table after the header and directory, then writes the
 * directory and finally each table padded to 4 bytes. The static order lists supply that order
 * when the caller gives none: one list applies when a Cff table is present, the other otherwise.
 * The nested TableBuilder reads an existing directory from bytes and turns it into an instance via
 * Build.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

internal sealed class CharMapTable
{
    static CharMapTable()
    {
        // TableBuilder copies this into every new builder through a field initializer; touching
        // the static field runs this constructor first, so the value is set by then.
        DefaultFlags = PlatformNames.Encode(1, 0);

        // Default write order when the tables include Cff. Tags listed here but absent from a font
        // are dropped by OrderTags.
        int[] cffTags = new int[8]
        {
            CodePointIds.Head, CodePointIds.Hhea, CodePointIds.Maxp, CodePointIds.Os2, CodePointIds.Name, CodePointIds.Cmap, CodePointIds.Post, CodePointIds.Cff
        };

        foreach (int tag in cffTags) cffTableOrder.Add(tag);

        // Default write order for every other font, chosen by GetDefaultOrder when no Cff table
        // exists.
        int[] trueTypeTags = new int[20]
        {
            CodePointIds.Head, CodePointIds.Hhea, CodePointIds.Maxp, CodePointIds.Os2, CodePointIds.Hmtx,
            CodePointIds.Ltsh, CodePointIds.Vdmx, CodePointIds.Hdmx, CodePointIds.Cmap, CodePointIds.Fpgm,
            CodePointIds.Prep, CodePointIds.Cvt, CodePointIds.Loca, CodePointIds.Glyf, CodePointIds.Kern,
            CodePointIds.Name, CodePointIds.Post, CodePointIds.Gasp, CodePointIds.Pclt, CodePointIds.Dsig
        };

        foreach (int tag in trueTypeTags) trueTypeTableOrder.Add(tag);
    }

    /// <summary>
    /// Leaves tables null; WithTables and TableBuilder.Build assign it right after construction.
    /// </summary>
    private CharMapTable(int platformId, byte[] data)
    {
        this.platformId = platformId;
        this.data = data;
    }

    public int GetPlatformId()
    {
        return platformId;
    }

    public byte[] CopyData()
    {
        // A null array stays null; otherwise callers get a fresh copy, so changing it leaves this
        // instance's bytes unchanged.
        if (data == null)
            return null;
        byte[] result = new byte[data.Length];
        Array.Copy(data, result, data.Length);
        return result;
    }

    public long GetLength()
    {
        return length;
    }

    public int GetGlyphCount()
    {
        return tables.Count;
    }

    public EnumeratorBase<BinaryReaderBase> GetGlyphs()
    {
        return new ValueCollection<BinaryReaderBase>(tables.Values);
    }

    public bool ContainsCode(int tag)
    {
        return tables.ContainsKey(tag);
    }

    public BinaryReaderBase FindGlyph(int tag)
    {
        BinaryReaderBase result = null;
        // TryGetValue sets result to null for an absent tag, so a missing table yields null
        // instead of an exception.
        tables.TryGetValue(tag, out result);
        return result;
    }

    public Dictionary<int, BinaryReaderBase> GetGlyphMap()
    {
        // Returns the live dictionary, so additions or removals by the caller change this
        // instance's tables.
        return tables;
    }

    /// <summary>
    /// A font of the same version that holds the given tables, keyed by tag, instead of this one's.
    /// </summary>
    internal CharMapTable WithTables(Dictionary<int, BinaryReaderBase> newTables)
    {
        // The new instance shares this one's data array and keeps the given dictionary itself, not
        // a copy of it.
        CharMapTable font = new CharMapTable(platformId, data);
        font.tables = newTables;
        return font;
    }

    public string Describe()
    {
        StringBuilder stringBuilder = new StringBuilder(StringTable.Lookup(-823312523));
        byte[] array = CopyData();
        if (array != null)
        {
            for (int i = 0; i < array.Length; i++)
            {
                // Turns the byte into its 0 to 255 value before it is formatted.
                int num = (int)(255 & array[i]);
                if (num < 16)
                {
                    // Byte values below 16 get a '0' written in front of their formatted text.
                    stringBuilder.Append('0');
                }
                stringBuilder.Append(string.Format(StringTable.Lookup(-823312539), num));
            }
        }
        stringBuilder.Append(StringTable.Lookup(-823312615));
        stringBuilder.Append(PlatformNames.GetName(platformId));
        stringBuilder.Append(StringTable.Lookup(-823353236));
        stringBuilder.Append(GetGlyphCount());
        stringBuilder.Append(StringTable.Lookup(-823312624));
        EnumeratorBase<BinaryReaderBase> enumerator = GetGlyphs();
        while (enumerator.MoveNext())
        {
            GlyphRecord value = enumerator.GetCurrent();
            stringBuilder.Append('\t');
            stringBuilder.Append(value);
            stringBuilder.Append('\n');
        }
        return stringBuilder.ToString();
    }

    internal void Write(StreamWriter stream, List<int> tagOrder)
    {
        // A null tagOrder falls back to the default order for this font's table set.
        List<int> list = OrderTags(tagOrder);
        List<FontDataSource> list2 = BuildRecords(list);
        BinaryTableWriter owner = new BinaryTableWriter(stream);
        // The directory goes first because every offset in the records assumes the tables start
        // right after it.
        WriteDirectory(owner, list2);
        WriteTables(owner, list2);
    }

    private List<FontDataSource> BuildRecords(List<int> tagOrder)
    {
        List<int> list = OrderTags(tagOrder);
        List<FontDataSource> list2 = new List<FontDataSource>(GetGlyphCount());
        // The first table starts after the 12-byte header and one 16-byte entry per table: with 5
        // tables that is 12 + 80 = 92.
        int num = 12 + GetGlyphCount() * 16;
        foreach (int num2 in list)
        {
            // OrderTags returns only keys that exist in tables, so this indexer finds each one; a
            // null entry is skipped and gets no record.
            BinaryReaderBase table = tables[num2];
            if (table != null)
            {
                list2.Add(new FontDataSource(num2, table.GetChecksum(), num, table.GetRecord().GetLength()));
                // Each offset step is rounded up to a multiple of 4: a 37-byte table moves the
                // next offset by (37 + 3) & -4 = 40.
                num += (table.GetDataLength() + 3 & -4);
            }
        }
        return list2;
    }

    private void WriteDirectory(BinaryTableWriter writer, List<FontDataSource> records)
    {
        writer.WriteInt32(platformId);
        writer.WriteUInt16(records.Count);
        // Subtraction binds tighter than the shift, so the shift amount is Log2 + 3: if Log2
        // returns 3 for 10 records, the shift is 2 << 6 = 128, and the third field is 160 - 128 =
        // 32.
        int numberOfComponents = MathUtil.Log2(records.Count);
        int num = 2 << numberOfComponents - 1 + 4;
        writer.WriteUInt16(num);
        writer.WriteUInt16(numberOfComponents);
        writer.WriteUInt16(records.Count * 16 - num);
        // Only the directory entries are sorted by tag, on a copy; table bytes keep the record
        // order, which is the order the offsets were computed in.
        List<FontDataSource> list = new List<FontDataSource>(records);
        list.Sort(FontDataSource.TagComparer);
        foreach (FontDataSource current in list)
        {
            writer.Write((long)current.GetTag());
            writer.Write(current.GetChecksum());
            writer.Write((long)current.GetOffset());
            writer.Write((long)current.GetLength());
        }
    }

    private void WriteTables(BinaryTableWriter writer, List<FontDataSource> records)
    {
        foreach (FontDataSource current in records)
        {
            BinaryReaderBase table = FindGlyph(current.GetTag());
            if (table == null)
            {
                // A record whose tag has no table left in the dictionary stops the write with an
                // IOException.
                throw new IOException(StringTable.Lookup(-823312629));
            }
            int num = table.WriteTo(writer.GetStream());
            // Pads to the next multiple of 4 with the same rounding BuildRecords used, so the next
            // table lands at its recorded offset: 37 bytes written gives 40 - 37 = 3 pad writes.
            int num2 = (num + 3 & -4) - num;
            for (int i = 0; i < num2; i++)
            {
                writer.Write(0);
            }
        }
    }

    /// <summary>
    /// Tags from tagOrder that exist in tables come first, in that order; tags absent from tables
    /// are skipped; the remaining tables follow in dictionary enumeration order.
    /// </summary>
    private List<int> OrderTags(List<int> tagOrder)
    {
        List<int> list = new List<int>(tables.Count);
        if (tagOrder == null)
        {
            // The default list is shared static state, and it is only read here.
            tagOrder = GetDefaultOrder();
        }
        List<int> list2 = new List<int>();
        foreach (int key in tables.Keys)
        {
            list2.Add(key);
        }
        foreach (int current in tagOrder)
        {
            if (ContainsCode(current))
            {
                list.Add(current);
                list2.Remove(current);
            }
        }
        foreach (int current2 in list2)
        {
            list.Add(current2);
        }
        return list;
    }

    private List<int> GetDefaultOrder()
    {
        if (ContainsCode(CodePointIds.Cff))
        {
            return cffTableOrder;
        }
        return trueTypeTableOrder;
    }

    internal sealed class TableBuilder
    {
        private TableBuilder(FontTableEncoder encoder)
        {
            this.encoder = encoder;
            slots = new Dictionary<int, BinaryReaderBase.GlyphSlot>();
            writers = new Dictionary<FontDataSource, BigEndianWriter>();
        }

        /// <summary>
        /// A builder for a font with no tables yet.
        /// </summary>
        internal static TableBuilder Create(FontTableEncoder encoder)
        {
            return new TableBuilder(encoder);
        }

        /// <summary>
        /// Reads the whole stream and takes the font that starts at its first byte.
        /// </summary>
        internal static TableBuilder Read(FontTableEncoder encoder, StreamReader reader)
        {
            // The buffer is sized to the whole underlying stream, and the font is read from its
            // first byte.
            BigEndianWriter bytes = BigEndianWriter.Allocate((int)reader.BaseStream.Length);
            bytes.FillFrom(reader);
            return Read(encoder, bytes, 0);
        }

        /// <summary>
        /// Reads the table directory of the font at offset: a 12-byte header (version, table
        /// count, search range, entry selector, range shift), then 16 bytes per table (tag,
        /// checksum, offset, length). Each table's bytes are kept by its directory entry.
        /// </summary>
        internal static TableBuilder Read(FontTableEncoder encoder, BigEndianWriter bytes, int offset)
        {
            TableBuilder builder = new TableBuilder(encoder);
            // Bytes 0 to 3 of the header hold the version and are not read; the table count starts
            // at byte 4.
            builder.entryCount = bytes.ReadUInt16(offset + 4);
            builder.searchRange = bytes.ReadUInt16(offset + 6);
            builder.entrySelector = bytes.ReadUInt16(offset + 8);
            builder.rangeShift = bytes.ReadUInt16(offset + 10);
            for (int i = 0; i < builder.entryCount; i++)
            {
                // Entry i starts 12 + 16·i bytes past the font start: with offset 0, the third
                // entry is at 44.
                int entry = offset + 12 + i * 16;
                FontDataSource record = new FontDataSource(bytes.ReadInt32(entry), bytes.ReadUInt32(entry + 4), bytes.ReadUInt32AsInt(entry + 8), bytes.ReadUInt32AsInt(entry + 12));
                // Each table's bytes are sliced at the offset stored in its directory entry, used
                // as an index into bytes without adding the font's own offset.
                builder.writers[record] = (BigEndianWriter)bytes.Slice(record.GetOffset(), record.GetLength());
            }
            return builder;
        }

        /// <summary>
        /// The font made of the tables read, each under its directory entry.
        /// </summary>
        internal CharMapTable Build()
        {
            CharMapTable font = new CharMapTable(flags, buffer);
            font.tables = new Dictionary<int, BinaryReaderBase>();
            foreach (KeyValuePair<FontDataSource, BigEndianWriter> table in writers)
            {
                // Keyed by tag, so two directory entries with the same tag leave only the one
                // enumerated last.
                font.tables[table.Key.GetTag()] = new BinaryReaderBase(table.Key, table.Value);
            }
            return font;
        }

        /// <summary>
        /// A snapshot of DefaultFlags taken when the builder is constructed; Build passes it as the
        /// new font's version value.
        /// </summary>
        private readonly int flags = CharMapTable.DefaultFlags;
        private Dictionary<int, BinaryReaderBase.GlyphSlot> slots;
        private FontTableEncoder encoder;
        private int entryCount, searchRange, entrySelector, rangeShift;
        private Dictionary<FontDataSource, BigEndianWriter> writers;
        private byte[] buffer;
    }

    public enum PlatformEncoding
    {
        Unknown = -1,
        Unicode,
        Macintosh,
        ISO,
        Windows,
        Custom
    }

    /// <summary>
    /// Filled once by the static constructor; GetDefaultOrder hands out this list itself rather
    /// than a copy.
    /// </summary>
    private static List<int> cffTableOrder = new List<int>();
    
    private static List<int> trueTypeTableOrder = new List<int>();
    
    /// <summary>
    /// Public and not readonly, so a later assignment changes the flags given to builders created
    /// afterwards.
    /// </summary>
    public static int DefaultFlags;

    /// <summary>
    /// Written as the first 32-bit field of the directory by WriteDirectory.
    /// </summary>
    private int platformId;

    private byte[] data;

    private long length;
    
    /// <summary>
    /// Maps each table tag to its reader; Write takes both the table set and, through OrderTags,
    /// their order from this dictionary.
    /// </summary>
    private Dictionary<int, BinaryReaderBase> tables;
}
