internal sealed partial class Header : GlyphTableBase
{
    /// <summary>
    /// Cached result of GetPrimary. RemoveEntry clears it when its platform/encoding pair is
    /// removed, so the next call chooses again.
    /// </summary>
    private CharMapBase3 primary;
    /// <summary>
    /// Format string that BuildKey fills with the platform ID and the encoding ID as its two
    /// arguments.
    /// </summary>
    private string keyFormat = StringTable.Lookup(-823263841);
    /// <summary>
    /// Entries keyed by their platform/encoding pair. One key can hold several entries, because
    /// AddEntry and ReadBody both append to the list rather than replace it.
    /// </summary>
    private System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<Header.CmapEntry>> entries = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<Header.CmapEntry>>();
    /// <summary>
    /// A new table starts with three entries, for the pairs (0,3), (1,0) and (3,1). These are the
    /// same three pairs that ApplyEncoding writes mappings into.
    /// </summary>
    public Header(FontFileInfo info, FontFile2 file) : base(info, file)
    {
        this.AddEntry(0, 3, 4);
        this.AddEntry(1, 0, 4);
        this.AddEntry(3, 1, 4);
    }
    /// <summary>
    /// Used for a table read from a font. Its entries come later, from ReadBody.
    /// </summary>
    internal Header(FontFace face, uint checksum, uint offset, uint length) : base(face, checksum, offset, length)
    {
    }
    public void AddEntry(int platformId, int encodingId, int format)
    {
        // The entry's constructor gives it a new CmapTable whatever format is passed; the format
        // only reaches the base record.
        Header.CmapEntry entry = new Header.CmapEntry((ushort)platformId, (ushort)encodingId, format, this);
        string key = this.BuildKey((ushort)platformId, (ushort)encodingId);
        if (!this.entries.ContainsKey(key))
        {
            this.entries[key] = new System.Collections.Generic.List<Header.CmapEntry>();
        }
        this.entries[key].Add(entry);
    }
    public CharMapBase3[] GetEntries(ushort platformId, ushort encodingId)
    {
        // Loading first makes entries read from the font visible. A pair with no entries gives an
        // empty array, not null.
        this.EnsureLoaded();
        string key = this.BuildKey(platformId, encodingId);
        if (!this.entries.ContainsKey(key))
        {
            return new CharMapBase3[0];
        }
        Header.CmapEntry[] list = this.entries[key].ToArray();
        System.Collections.Generic.List<CharMapBase3> result = new System.Collections.Generic.List<CharMapBase3>();
        foreach (Header.CmapEntry entry in list)
        {
            result.Add(entry.subtable);
        }
        return result.ToArray();
    }
    /// <summary>
    /// Candidates are gathered in the dictionary's enumeration order. Platform 0 encoding 4 goes to
    /// the front, other platform 0 and platform 2 entries go to the back, platform 3 encodings 1
    /// and 4 go to the back, and platform 3 encodings 0 and 10 go to the front and end the search
    /// at once. Other platforms are ignored. For example, entries (3,1) then (0,3) give [(3,1),
    /// (0,3)], so (3,1) is chosen.
    /// </summary>
    public CharMapBase3 GetPrimary()
    {
        this.EnsureLoaded();
        if (this.primary != null)
        {
            return this.primary;
        }
        CharMapBase3 subtable;
        System.Collections.Generic.List<CharMapBase3> candidates = new System.Collections.Generic.List<CharMapBase3>();
        bool found = false;
        ushort platform;
        foreach (string key in this.entries.Keys)
        {
            foreach (Header.CmapEntry entry in this.entries[key])
            {
                subtable = entry.subtable;
                platform = subtable.GetPlatformId();
                switch (platform)
                {
                    case 0:
                    {
                        // The platform variable is reused here to hold the encoding ID.
                        platform = subtable.GetEncodingId();
                        if (platform == 4)
                        {
                            candidates.Insert(0, subtable);
                        }
                        else
                        {
                            candidates.Add(subtable);
                        }
                        break;
                    }

                    case 2:
                    {
                        candidates.Add(subtable);
                        break;
                    }

                    case 3:
                    {
                        if (subtable.GetEncodingId() == 0)
                        {
                            candidates.Insert(0, subtable);
                            found = true;
                        }
                        else if (subtable.GetEncodingId() == 1)
                        {
                            candidates.Add(subtable);
                        }
                        else if (subtable.GetEncodingId() == 10)
                        {
                            candidates.Insert(0, subtable);
                            found = true;
                        }
                        else if (subtable.GetEncodingId() == 4)
                        {
                            candidates.Add(subtable);
                        }
                        break;
                    }
                }
                // Both loops are left, so no later entry can push the one just placed at the front
                // out of first place.
                if (found)
                {
                    break;
                }
            }
            if (found)
            {
                break;
            }
        }
        // With no candidates the field stays null and null is returned, so a later call searches
        // again.
        if (candidates.Count > 0)
        {
            this.primary = candidates[0];
        }
        return this.primary;
    }
    internal override void ReadHeader(BinaryInput input)
    {
        base.ReadHeader(input);
    }
    /// <summary>
    /// Parsing is skipped once the table is marked modified, so entries changed in memory are not
    /// mixed with those in the file.
    /// </summary>
    internal override void ReadBody(BinaryInput input)
    {
        base.ReadBody(input);
        if (!this.IsModified())
        {
            input.crv((long)this.GetOffset());
            input.pli();
            CharMapBase3 subtable;
            ushort platformId, encodingId;
            int index;
            ushort format;
            string key;
            Header.CmapEntry entry;
            // The value read just before the count is discarded. The count gives the number of
            // encoding records that follow.
            ushort count = input.pli();
            for (index = 0; index < (int)count; index++)
            {
                platformId = input.pli();
                encodingId = input.pli();
                uint offset = input.ReadUInt32();
                // The position after each record is saved and restored at the end of the pass, so
                // the next record is read from the record list and not from inside a subtable.
                long returnPosition = input.crv();
                // Subtable offsets are relative to the start of this table.
                input.crv((long)(this.GetOffset() + offset));
                format = input.pli();
                // Formats 8, 10 and 12 have a 16-bit reserved field after the format that formats
                // 0, 2, 4 and 6 lack. Reading it lines the input up the same way for every format.
                if (format > 6)
                {
                    input.pli();
                }
                // Formats with no case below leave the subtable null, so no entry is made for
                // them.
                subtable = null;
                switch (format)
                {
                    case 0:
                    {
                        subtable = new ByteEncodingCharMap(platformId, encodingId, this);
                        break;
                    }

                    case 2:
                    {
                        subtable = new CharacterMap(platformId, encodingId, this);
                        break;
                    }

                    case 4:
                    {
                        subtable = new CmapTable(platformId, encodingId, this);
                        break;
                    }

                    case 6:
                    {
                        subtable = new Format6CharMap(platformId, encodingId, this);
                        break;
                    }

                    case 8:
                    {
                        subtable = new MixedCodeCharMap(platformId, encodingId, this);
                        break;
                    }

                    case 10:
                    {
                        subtable = new CharacterRangeMap(platformId, encodingId, this);
                        break;
                    }

                    case 12:
                    {
                        subtable = new RangeCharMap(platformId, encodingId, this);
                        break;
                    }
                }
                if (subtable != null)
                {
                    subtable.ReadTable(input);
                    entry = new Header.CmapEntry(platformId, encodingId, (int)format, this);
                    // This replaces the CmapTable the entry's constructor made with the subtable
                    // just parsed.
                    entry.subtable = subtable;
                    key = this.BuildKey(platformId, encodingId);
                    if (!this.entries.ContainsKey(key))
                    {
                        this.entries[key] = new System.Collections.Generic.List<Header.CmapEntry>();
                    }
                    this.entries[key].Add(entry);
                }
                input.crv(returnPosition);
            }
        }
    }
    /// <summary>
    /// Adds the mapping first to second to the subtables of the pairs (0,3), (1,0) and (3,1) only.
    /// The condition groups as three platform-and-encoding pairs, because &amp;&amp; binds tighter
    /// than ||.
    /// </summary>
    public void ApplyEncoding(ushort first, ushort second)
    {
        foreach (string key in this.entries.Keys)
        {
            foreach (Header.CmapEntry entry in this.entries[key])
            {
                if (entry.GetPlatformId() == 0 && entry.GetEncodingId() == 3 || (entry.GetPlatformId() == 1 && entry.GetEncodingId() == 0 || entry.GetPlatformId() == 3 && entry.GetEncodingId() == 1))
                {
                    entry.subtable.AddMapping(first, second);
                }
            }
        }
    }
    internal override void Export(out byte[] data, out uint length, out uint checksum)
    {
        // Only a modified table is rebuilt; otherwise the base class exports it.
        if (this.IsModified())
        {
            using (System.IO.MemoryStream stream = new System.IO.MemoryStream())
            {
                using (BigEndianWriter2 writer = new BigEndianWriter2(stream, true))
                {
                    System.Collections.Generic.List<Header.CmapEntry> ordered = new System.Collections.Generic.List<Header.CmapEntry>();
                    // The records are written in order of their key strings, as the default string
                    // comparer orders them.
                    System.Collections.Generic.SortedList<string, Header.CmapEntry> sorted = new System.Collections.Generic.SortedList<string, Header.CmapEntry>();
                    foreach (string key in this.entries.Keys)
                    {
                        foreach (Header.CmapEntry entry in this.entries[key])
                        {
                            sorted.Add(key, entry);
                        }
                    }
                    foreach (string key in sorted.Keys)
                    {
                        ordered.Add(sorted[key]);
                    }
                    Header.CmapEntry[] list = ordered.ToArray();
                    // The table header is a 0 followed by the record count.
                    writer.WriteUInt16((ushort)0);
                    writer.WriteUInt16((ushort)list.Length);
                    int dataOffset = 0;
                    for (int i = 0; i < list.Length; i++)
                    {
                        // The subtable must be serialized before its dataLength is read on the
                        // next lines.
                        list[i].SerializeSubtable();
                        writer.WriteUInt16(list[i].GetPlatformId());
                        writer.WriteUInt16(list[i].GetEncodingId());
                        // Offsets count from the table start: 4 header bytes, 8 per record, then
                        // the earlier subtables. For example, 3 entries of 100, 200 and 50 bytes
                        // get offsets 28, 128 and 328.
                        writer.WriteUInt32((uint)(4 + list.Length * 8 + dataOffset));
                        dataOffset += (int)list[i].dataLength;
                    }
                    // The subtable data is written in the same order as the records, so the
                    // offsets line up with it.
                    for (int i = 0; i < list.Length; i++)
                    {
                        writer.WriteBytes(list[i].data);
                    }
                    // The stream's contents are handed to the base helper, which produces data,
                    // length and checksum through its out parameters.
                    this.WriteBytes(writer, stream, out data, out length, out checksum);
                    return;
                }
            }
        }
        base.Export(out data, out length, out checksum);
    }
    /// <summary>
    /// A given pair always yields the same key, so the key serves as the pair's identity in
    /// entries.
    /// </summary>
    private string BuildKey(ushort platformId, ushort encodingId)
    {
        return string.Format(this.keyFormat, platformId, encodingId);
    }
    /// <summary>
    /// Removes every entry for the pair and marks the table modified, so Export rebuilds it and
    /// ReadBody leaves it alone. An absent pair returns false and changes nothing.
    /// </summary>
    public bool RemoveEntry(ushort platformId, ushort encodingId)
    {
        string key = this.BuildKey(platformId, encodingId);
        if (!this.entries.ContainsKey(key))
        {
            return false;
        }
        this.entries.Remove(key);
        if (this.primary != null && this.primary.GetPlatformId() == platformId && this.primary.GetEncodingId() == encodingId)
        {
            this.primary = null;
        }
        this.SetModified(true);
        return true;
    }
    /// <summary>
    /// All entries are returned as one flat array, typed as the base record so that the subtables
    /// stay hidden.
    /// </summary>
    public Header.CmapEntryBase[] GetEntryList()
    {
        this.EnsureLoaded();
        System.Collections.Generic.List<Header.CmapEntryBase> result = new System.Collections.Generic.List<Header.CmapEntryBase>();
        foreach (string key in this.entries.Keys)
        {
            foreach (Header.CmapEntry entry in this.entries[key])
            {
                result.Add(entry);
            }
        }
        return result.ToArray();
    }
    public abstract class CmapEntryBase
    {
        private ushort platformId;
        private ushort encodingId;
        private ushort format;
        internal CmapEntryBase(ushort platformId, ushort encodingId, ushort format)
        {
            this.platformId = platformId;
            this.encodingId = encodingId;
            this.format = format;
        }
    }
    private sealed partial class CmapEntry : Header.CmapEntryBase
    {
        /// <summary>
        /// data and dataLength are set only by SerializeSubtable while Export runs.
        /// </summary>
        public byte[] data;
        public uint dataLength;
        public CharMapBase3 subtable;
        public CmapEntry(ushort platformId, ushort encodingId, int format, Header owner) : base(platformId, encodingId, (ushort)format)
        {
            this.subtable = new CmapTable(platformId, encodingId, owner);
        }
    }
}
