/*
 * Reads a character-map table from a font stream, builds a subtable object for each encoding
 * record in a format it handles, and files each one under a string key made from its platform and
 * encoding. Lookups choose a preferred subtable with a fixed ranking, and fall back to any stored
 * subtable. WriteTo writes back only that preferred subtable, serialized through SubtableRecord.
 * AddMappingTable loads new mappings into the preferred subtable, or adds a new (3,1) format 4
 * record when there is none.
 */
using System;
using System.Collections.Generic;

internal sealed partial class CharacterMapTable : FontOptions
{
    /// <summary>
    /// Platform 3 with encoding 1 gives the key "3x1cmap".
    /// </summary>
    private string keyFormat = "{0}x{1}cmap";

    /// <summary>
    /// A key maps to a list because the same platform and encoding pair can appear in more than one
    /// encoding record.
    /// </summary>
    private Dictionary<string, List<SubtableRecord>> subtablesByKey = new Dictionary<string, List<SubtableRecord>>();

    public CharacterMapTable(FontReader reader)
    {
        // Captured before the version is read, so every record offset is measured from the table's
        // first byte.
        int tableStart = (int)reader.GetStream().Position;
        if (reader.ReadUInt16() != 0)
        {
            throw new InvalidOperationException("Unsupported CMap version.");
        }
        int tableCount = reader.ReadUInt16();
        for (int i = 0; i < tableCount; i++)
        {
            ushort platform = reader.ReadUInt16();
            ushort encoding = reader.ReadUInt16();
            int offset = reader.ReadInt32();
            // Saves the position just past the 8-byte record, so the loop can return here after
            // reading the subtable body elsewhere.
            int position = (int)reader.GetStream().Position;
            reader.GetStream().Position = (long)(tableStart + offset);
            ushort fmt = reader.ReadUInt16();
            // Formats above 6 carry one more 16-bit field after the format number, which is read
            // and discarded.
            if (fmt > 6)
            {
                reader.ReadUInt16();
            }
            CharMapBase cmap = null;
            // Formats 3 and 5, and any format not listed, leave cmap null and are skipped. Format
            // 4 is kept only for platform 0, or for platform 3 with encoding 0 or 1.
            switch (fmt)
            {
                case 2:
                    cmap = new SegmentedCharMap(platform, encoding, this);
                    break;
                case 3:
                    break;
                case 4:
                    if (platform == 0 || (platform == 3 && (encoding == 1 || encoding == 0)))
                    {
                        cmap = new Format4Subtable(platform, encoding, this);
                    }
                    break;
                case 5:
                    break;
                case 6:
                    cmap = new Format6Subtable(platform, encoding, this);
                    break;
                case 10:
                    cmap = new Format10Subtable(platform, encoding, this);
                    break;
            }
            if (cmap != null)
            {
                cmap.ReadTable(reader);
                SubtableRecord record = new SubtableRecord(platform, encoding, fmt, this);
                record.Subtable = cmap;
                string key = this.MakeKey(platform, encoding);
                if (!this.subtablesByKey.ContainsKey(key))
                {
                    this.subtablesByKey[key] = new List<SubtableRecord>();
                }
                this.subtablesByKey[key].Add(record);
            }
            // Returns to the next encoding record whether or not the subtable was used.
            reader.GetStream().Position = (long)position;
        }
        // A table whose records were all skipped is rejected outright.
        if (this.subtablesByKey.Count == 0)
        {
            throw new InvalidOperationException("No supported tables found in font's CMap.");
        }
    }

    /// <summary>
    /// An unknown pair gives an empty array, never null.
    /// </summary>
    public CharMapBase[] GetRecords(ushort platform, ushort encoding)
    {
        string key = this.MakeKey(platform, encoding);
        if (!this.subtablesByKey.ContainsKey(key))
        {
            return new CharMapBase[0];
        }
        List<SubtableRecord> records = this.subtablesByKey[key];
        List<CharMapBase> result = new List<CharMapBase>();
        foreach (SubtableRecord record in records)
        {
            result.Add(record.Subtable);
        }
        return result.ToArray();
    }

    /// <summary>
    /// Falls back in order: the preferred subtable, then any stored subtable, then an empty
    /// GlyphMap flagged with whether a (3,0) subtable exists.
    /// </summary>
    internal GlyphMap GetSubtableFor(GlyphSource source)
    {
        CharMapBase subtable = this.FindPreferredSubtable();
        if (subtable != null)
        {
            return subtable.BuildCharMap(source);
        }
        subtable = this.FindAnySubtable();
        if (subtable != null)
        {
            return subtable.BuildCharMap(source);
        }
        return new GlyphMap(this.HasSymbolSubtable());
    }

    /// <summary>
    /// The preferred subtable is cast to Format4Subtable. With no preferred subtable, a new (3,1)
    /// format 4 record is appended under "3x1cmap".
    /// </summary>
    internal void AddMappingTable(SortedList<int, int> mappings)
    {
        CharMapBase subtable = this.FindPreferredSubtable();
        if (subtable != null)
        {
            ((Format4Subtable)(object)subtable).LoadFromMap(mappings);
            return;
        }
        Format4Subtable format4 = new Format4Subtable(3, 1, this);
        format4.LoadFromMap(mappings);
        SubtableRecord record = new SubtableRecord(3, 1, 4, this);
        record.Subtable = format4;
        string key = this.MakeKey(3, 1);
        if (!this.subtablesByKey.ContainsKey(key))
        {
            this.subtablesByKey[key] = new List<SubtableRecord>();
        }
        this.subtablesByKey[key].Add(record);
    }

    /// <summary>
    /// Scans keys in the dictionary's enumeration order. Platforms 0 and 2, and platform 3 with
    /// encodings 10 or 4, are appended. A (3,0) or (3,1) subtable is put first and ends the scan.
    /// For example, seeing (0,3), then (3,10), then (3,1) gives [(3,1), (0,3), (3,10)], and (3,1)
    /// is returned. Other platforms are ignored, and the result is null when there are no
    /// candidates.
    /// </summary>
    public CharMapBase FindPreferredSubtable()
    {
        List<CharMapBase> candidates = new List<CharMapBase>();
        bool found = false;
        foreach (string key in this.subtablesByKey.Keys)
        {
            foreach (SubtableRecord record in this.subtablesByKey[key])
            {
                CharMapBase subtable = record.Subtable;
                switch (subtable.GetPlatformId())
                {
                    case 0:
                        candidates.Add(subtable);
                        break;
                    case 2:
                        candidates.Add(subtable);
                        break;
                    case 3:
                        if (subtable.GetEncodingId() == 0)
                        {
                            candidates.Insert(0, subtable);
                            found = true;
                        }
                        else if (subtable.GetEncodingId() == 1)
                        {
                            candidates.Insert(0, subtable);
                            found = true;
                        }
                        else if (subtable.GetEncodingId() == 10)
                        {
                            candidates.Add(subtable);
                        }
                        else if (subtable.GetEncodingId() == 4)
                        {
                            candidates.Add(subtable);
                        }
                        break;
                }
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
        if (candidates.Count > 0)
        {
            return candidates[0];
        }
        return null;
    }

    /// <summary>
    /// Returns the first record of the first non-empty list, or null.
    /// </summary>
    public CharMapBase FindAnySubtable()
    {
        foreach (KeyValuePair<string, List<SubtableRecord>> keyValuePair in this.subtablesByKey)
        {
            List<SubtableRecord> value = keyValuePair.Value;
            if (value.Count != 0)
            {
                return value[0].Subtable;
            }
        }
        return null;
    }

    /// <summary>
    /// Only the preferred subtable is written, and nothing at all is written if there is none.
    /// </summary>
    internal override void WriteTo(FontWriter writer)
    {
        CharMapBase preferred = this.FindPreferredSubtable();
        if (preferred == null)
        {
            return;
        }
        SubtableRecord[] records = new SubtableRecord[]
        {
            this.FindRecord(preferred)
        };
        writer.WriteUInt16(0);
        writer.WriteUInt16((ushort)records.Length);
        int dataOffset = 0;
        for (int i = 0; i < records.Length; i++)
        {
            // Serialize must run before the offset is computed, because it fills Data and Length.
            records[i].Serialize();
            writer.WriteUInt16(records[i].PlatformId);
            writer.WriteUInt16(records[i].EncodingId);
            // The header is 4 bytes, then 8 bytes per record, then earlier bodies. With one
            // record, the offset is 4 + 8 + 0 = 12.
            int offset = 4 + records.Length * 8 + dataOffset;
            writer.WriteInt32(offset);
            dataOffset += (int)records[i].Length;
        }
        // Bodies follow all headers, in the same order, so they match the offsets just written.
        for (int i = 0; i < records.Length; i++)
        {
            writer.Write(records[i].Data, 0, records[i].Data.Length);
        }
    }

    /// <summary>
    /// Matches by reference, not by contents.
    /// </summary>
    private SubtableRecord FindRecord(CharMapBase subtable)
    {
        foreach (string key in this.subtablesByKey.Keys)
        {
            foreach (SubtableRecord record in this.subtablesByKey[key])
            {
                if ((object)record.Subtable == (object)subtable)
                {
                    return record;
                }
            }
        }
        return null;
    }

    internal bool HasSymbolSubtable()
    {
        // True when any (3,0) subtable is stored.
        return this.GetRecords(3, 0).Length != 0;
    }

    private string MakeKey(ushort platform, ushort encoding)
    {
        return string.Format(this.keyFormat, platform, encoding);
    }

    private sealed partial class SubtableRecord
    {
        public ushort PlatformId;

        public ushort EncodingId;

        /// <summary>
        /// Holds the format number read from the stream, or 4 for records added by AddMappingTable.
        /// </summary>
        public int Format;

        /// <summary>
        /// Data and Length are set only by Serialize.
        /// </summary>
        public byte[] Data;

        public uint Length;

        public CharMapBase Subtable;

        public SubtableRecord(ushort platformId, ushort encodingId, int format, FontOptions owner)
        {
            this.PlatformId = platformId;
            this.EncodingId = encodingId;
            this.Format = format;
            this.Subtable = new Format4Subtable(platformId, encodingId, owner);
        }

        /// <summary>
        /// Writes the subtable into Data and sets Length to its size in bytes.
        /// </summary>
        public void Serialize()
        {
            // ToArray copies the written bytes, so Data does not depend on the stream afterward.
            System.IO.MemoryStream stream = new System.IO.MemoryStream();
            this.Subtable.Save(new FontWriter(stream));
            this.Data = stream.ToArray();
            this.Length = (uint)this.Data.Length;
        }
    }
}
