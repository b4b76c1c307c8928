/*
 * Holds the name records of a font's name table, reads them from a binary stream, lets callers get
 * and set names, and writes them back out. Records live in a set sorted by platform, encoding,
 * language and name id. A per-name-id index lists the same records in the order they were stored,
 * for lookups, and StoreRecord updates both structures. ReadBody fills them from the record array
 * and string storage. Export rebuilds the table bytes only when the table is modified, after
 * adding default Mac and Windows records. SetName replaces records and raises the name-changed
 * event.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed partial class NameTable3 : GlyphTableBase
{
    EventHandler nameChanged;
    RecordSet records;
    Dictionary<ushort, List<NameRecord>> recordsByNameId;

    /// <summary>
    /// Starts with an empty record set; the face-based constructor leaves records to ReadBody,
    /// which assigns a new set before reading.
    /// </summary>
    public NameTable3(FontFileInfo fileInfo, FontFile2 fontFile) : base(fileInfo, fontFile)
    {
        records = new RecordSet();
        recordsByNameId = new Dictionary<ushort, List<NameRecord>>();
    }

    internal NameTable3(FontFace face, uint tag, uint offset, uint length) : base(face, tag, offset, length)
    {
        recordsByNameId = new Dictionary<ushort, List<NameRecord>>();
    }

    /// <summary>
    /// Lock-free add: the handler is combined into the last value read and swapped in only if the
    /// field still holds that value. If another thread changed it meanwhile, the loop retries with
    /// the new value, so a concurrent add or remove is not lost.
    /// </summary>
    internal void AddNameChanged(EventHandler handler)
    {
        EventHandler _originalHandler;
        EventHandler _temp;
        _originalHandler = this.nameChanged;
        do
        {
            _temp = _originalHandler;
            EventHandler _newHandler = (EventHandler)Delegate.Combine(_temp, handler);
            _originalHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.nameChanged, _newHandler, _temp);
        }
        while (_originalHandler != _temp);
    }


    /// <summary>
    /// Same compare-and-swap loop as AddNameChanged, using Delegate.Remove; removing a handler that
    /// is not present leaves the list as it was.
    /// </summary>
    internal void RemoveNameChanged(EventHandler handler)
    {
        EventHandler _originalHandler;
        EventHandler _temp;
        _originalHandler = this.nameChanged;
        do
        {
            _temp = _originalHandler;
            EventHandler _newHandler = (EventHandler)Delegate.Remove(_temp, handler);
            _originalHandler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.nameChanged, _newHandler, _temp);
        }
        while (_originalHandler != _temp);
    }


    internal override void ReadBody(BinaryInput input)
    {
        input.Seek((long)GetOffset());
        // After the seek come a 16-bit value that is skipped, the record count, and the offset of
        // string storage from the table start.
        input.ReadUInt16();
        NameRecord tmp;
        string locale;
        int i;

        ushort count = input.ReadUInt16();
        records = new RecordSet();
        ushort stringStorageOffset = input.ReadUInt16();
        for (i = 0; i < count; i++)
        {
            tmp = new NameRecord();
            tmp.PlatformId = input.ReadUInt16();
            tmp.EncodingId = input.ReadUInt16();
            tmp.LanguageId = input.ReadUInt16();
            tmp.NameId = input.ReadUInt16();

            // Each record is 12 bytes: four ids, then the string's byte length and its offset
            // within string storage.
            int length = input.ReadUInt16();
            int offset = input.ReadUInt16();

            // Platform and encoding choose the encoding name passed to ReadString; combinations
            // not listed keep this default.
            locale = StringTable.Lookup(-823275521);
            if (tmp.PlatformId == 0)
            {
                locale = StringTable.Lookup(-823275538);
            }
            else if (tmp.PlatformId == 1)
            {
                if (tmp.EncodingId == 2)
                    locale = StringTable.Lookup(-823277132);
            }
            else if (tmp.PlatformId == 3)
            {
                if (tmp.EncodingId == 4)
                    locale = StringTable.Lookup(-823277132);
                else
                    locale = StringTable.Lookup(-823275538);
            }
            else if (tmp.PlatformId == 2)
            {
                if (tmp.EncodingId == 0)
                    locale = StringTable.Lookup(-823275820);
                else if (tmp.EncodingId == 1)
                    locale = StringTable.Lookup(-823275617);
                else if (tmp.EncodingId == 2)
                    locale = StringTable.Lookup(-823275521);
            }
            else
            {
                // Records on platforms other than 0 to 3 are logged and dropped; their 12 bytes
                // were already read, so the stream sits at the next record.
                NoOpLogger.Log(string.Format(StringTable.Lookup(-823276200), tmp.PlatformId));
                continue;
            }

            // Saving and restoring the position lets the next record be read from the record array
            // rather than from string storage.
            long dataPresentationOffset = input.GetPosition();
            input.Seek(GetOffset() + stringStorageOffset + offset);
            tmp.Value = input.ReadString(length, locale, true);
            // replace is true, so a later record with the same platform, encoding, language and
            // name id overwrites an earlier one.
            StoreRecord(tmp, true);
            input.Seek(dataPresentationOffset);
        }

        base.ReadBody(input);
    }


    internal override void Export(out byte[] data, out uint length, out uint checksum)
    {
        if (IsModified())
        {
            using (MemoryStream dataPresentationOffset = new MemoryStream())
            using (BigEndianWriter2 binaryWriter = new BigEndianWriter2(dataPresentationOffset, true))
            {
                // The base name is the full name, else the family name, else a fresh GUID string.
                string entry = this.GetName(NameId.FullName);
                if (entry == null)
                    entry = this.GetName(NameId.FamilyName);

                if (entry == null)
                    entry = Guid.NewGuid().ToString();

                // With replace false these twelve records only fill gaps: a record already stored
                // under the same key keeps its value.
                AddMacName((int)NameId.FamilyName, entry, false);
                AddMacName((int)NameId.SubfamilyName, StringTable.Lookup(-823271387), false);
                AddMacName((int)NameId.UniqueId, entry, false);
                AddMacName((int)NameId.FullName, entry, false);
                AddMacName((int)NameId.Version, StringTable.Lookup(-823276180), false);
                AddMacName((int)NameId.PostScriptName, entry, false);

                AddWindowsName((int)NameId.FamilyName, entry, false);
                AddWindowsName((int)NameId.SubfamilyName, StringTable.Lookup(-823271387), false);
                AddWindowsName((int)NameId.UniqueId, entry, false);
                AddWindowsName((int)NameId.FullName, entry, false);
                AddWindowsName((int)NameId.Version, StringTable.Lookup(-823276180), false);
                AddWindowsName((int)NameId.PostScriptName, entry, false);

                // Running byte offset of the next string within storage.
                int entries = 0;

                binaryWriter.WriteUInt16((ushort)0);
                binaryWriter.WriteUInt16((ushort)records.Count);
                // String storage starts after the 6-byte header plus 12 bytes per record; 12
                // records give 6 + 144 = 150.
                binaryWriter.WriteUInt16((ushort)(12 * records.Count + 6));
                // SortedList keys enumerate in RecordComparer order, so this loop and the string
                // loop visit records in the same order and each offset matches where its string
                // lands.
                foreach (NameRecord entry2 in records.Keys)
                {
                    NameRecord value = records[entry2];
                    binaryWriter.WriteUInt16(value.PlatformId);
                    binaryWriter.WriteUInt16(value.EncodingId);
                    binaryWriter.WriteUInt16(value.LanguageId);
                    binaryWriter.WriteUInt16(value.NameId);
                    if (value.PlatformId == 3 || value.PlatformId == 0)
                    {
                        // Unicode (platform 0 and 3) strings take two bytes per character, e.g.
                        // "Arial" has length 10 and moves the next offset by 10. Other platforms
                        // count one byte per character.
                        binaryWriter.WriteUInt16((ushort)(value.Value.Length * 2));
                        binaryWriter.WriteUInt16((ushort)entries);
                        entries = entries + value.Value.Length * 2;
                    }
                    else
                    {
                        binaryWriter.WriteUInt16((ushort)(value.Value.Length));
                        binaryWriter.WriteUInt16((ushort)entries);
                        entries = entries + value.Value.Length;
                    }
                }
                foreach (NameRecord key in records.Keys)
                {
                    NameRecord value = records[key];
                    // The lengths written above assume WriteString emits two bytes per character
                    // for platforms 0 and 3 and one otherwise, so these encodings must produce
                    // exactly that many bytes.
                    if (value.PlatformId == 3 || value.PlatformId == 0)
                        binaryWriter.WriteString(value.Value, StringTable.Lookup(-823275538));
                    else
                        binaryWriter.WriteString(value.Value, StringTable.Lookup(-823276258));
                }

                WriteBytes(binaryWriter, dataPresentationOffset, out data, out length, out checksum);
                return;
            }

        }
        base.Export(out data, out length, out checksum);
    }

    /// <summary>
    /// Windows records use platform 3, encoding 1 and language 1033; Mac records use platform 1,
    /// encoding 0 and language 0.
    /// </summary>
    void AddWindowsName(int nameId, string value, bool replace)
    {
        CreateRecord(1033, nameId, 3, 1, value, replace);
    }

    void AddMacName(int nameId, string value, bool replace)
    {
        CreateRecord(0, nameId, 1, 0, value, replace);
    }

    void CreateRecord(int languageId, int nameId, int platformId, int encodingId, string value, bool replace)
    {
        NameRecord tmp = new NameRecord();
        tmp.LanguageId = (ushort)languageId;
        tmp.NameId = (ushort)nameId;
        tmp.PlatformId = (ushort)platformId;
        tmp.EncodingId = (ushort)encodingId;
        tmp.Value = value;
        StoreRecord(tmp, replace);
    }


    /// <summary>
    /// Records are keyed by RecordComparer. With replace false a duplicate is ignored and neither
    /// the set nor the index changes. With replace true the old entry is removed first, because
    /// SortedList.Add throws on an existing key.
    /// </summary>
    void StoreRecord(NameRecord record, bool replace)
    {
        if (records.ContainsRecord(record))
        {
            if (replace)
            {
                records.RemoveRecord(record);
                records.AddRecord(record);
            }
            else
                return;
        }
        else
            records.AddRecord(record);

        // This index is updated only when the set took the record; its list always ends with the
        // newest stored record for each key.
        List<NameRecord> byNameID;
        if (!recordsByNameId.ContainsKey(record.NameId))
            recordsByNameId.Add(record.NameId, new List<NameRecord>());

        byNameID = recordsByNameId[record.NameId];

        // int.MinValue marks that no matching record was found in the list.
        int index = int.MinValue;

        for (int i = 0; i < byNameID.Count; i++)
        {
            NameRecord item = byNameID[i];
            if (item.PlatformId == record.PlatformId && item.NameId == record.NameId
                && item.LanguageId == record.LanguageId && item.EncodingId == record.EncodingId)
            {
                index = i;
                break;
            }
        }
        if (index != int.MinValue)
            byNameID.RemoveAt(index);
        byNameID.Add(record);
    }



    public CultureRegistry GetRecordValues(NameId id)
    {
        // Returns null when no record has this name id. Otherwise the registry can still be empty
        // if no record's platform id equals the value from ProtocolVersion().
        if (!recordsByNameId.ContainsKey((ushort)id))
            return null;
        CultureRegistry names = new CultureRegistry();
        foreach (NameRecord pair in recordsByNameId[(ushort)id])
        {
            if (pair.PlatformId == RegistryHolder.Instance().ProtocolVersion())
            {
                // The language id is cast directly to the locale enum.
                names.AddLocale(pair.Value, (LocaleId)pair.LanguageId);
            }
        }
        return names;
    }

    public void SetName(NameId id, string val)
    {
        // Both the Windows and the Mac record are overwritten before handlers run, so a handler
        // sees the new name.
        AddWindowsName((ushort)id, val, true);
        AddMacName((ushort)id, val, true);

        if (nameChanged != null)
            nameChanged(this, new NameChangedEventArgs(id));
    }


    public string GetName(NameId id)
    {
        if (!recordsByNameId.ContainsKey((ushort)id))
            return null;

        List<NameRecord> byNameID = recordsByNameId[(ushort)id];
        // Takes the first record in list order whose platform id equals ProtocolVersion() and
        // whose language is 1033 or 2057. Otherwise it falls back to the list's first record; the
        // list is never empty, because StoreRecord creates one only to add to it.
        foreach (NameRecord pair in byNameID)
        {
            if (pair.PlatformId == RegistryHolder.Instance().ProtocolVersion())
            {
                if (pair.LanguageId == 1033 || pair.LanguageId == 2057)
                {
                    return pair.Value;
                }
            }
        }
        return byNameID[0].Value;
    }

    sealed class RecordComparer : IComparer<NameRecord>
    {
        public int Compare(NameRecord x, NameRecord y)
        {
            // Orders by platform, encoding, language, then name id; this order decides both
            // duplicate detection in RecordSet and record order in Export.
            int result = x.PlatformId.CompareTo(y.PlatformId);

            if (result == 0)
            {
                result = x.EncodingId.CompareTo(y.EncodingId);

                if (result == 0)
                {
                    result = x.LanguageId.CompareTo(y.LanguageId);
                    if (result == 0)
                        result = x.NameId.CompareTo(y.NameId);
                }
            }
            return result;
        }
    }

    sealed class RecordSet : SortedList<NameRecord, NameRecord>
    {
        /// <summary>
        /// Each record is both key and value, so lookups return the stored instance that is equal
        /// under RecordComparer.
        /// </summary>
        public RecordSet() : base(new RecordComparer()) { }

        public void AddRecord(NameRecord record)
        {
            Add(record, record);
        }

        public bool ContainsRecord(NameRecord record)
        {
            return ContainsKey(record);
        }

        public void RemoveRecord(NameRecord record)
        {
            Remove(record);
        }
    }

    internal sealed class NameChangedEventArgs : EventArgs
    {
        public NameId NameId;
        public NameChangedEventArgs(NameId id)
        {
            NameId = id;
        }
    }

    internal sealed class NameRecord
    {
        public ushort PlatformId;

        public ushort EncodingId;

        public ushort LanguageId;

        public ushort NameId;

        public string Value;
    }
}
