/// <summary>
/// Decodes a packed table from a byte buffer. After the first 10 bytes come BaseOffset() 16-bit
/// group-end indices, then a 16-bit length followed by that many bytes, then flag bytes and two
/// delta-encoded value streams. Prepare decodes once, guarded by stopRequested, and every public
/// getter calls it first. Each entry ends up with a bool and absolute primary and secondary values,
/// reached by group and position through groupStarts.
/// </summary>
internal sealed class PackedIndexTable : Segment3 {
    public PackedIndexTable(ByteSource a, int b, int g) : base(a, b, g, Segment3.SegmentKind.Simple) {
    }
    private PackedIndexTable(ByteSource a) : base(a, Segment3.SegmentKind.Simple) {
    }
    /// <summary>
    /// Byte length of the block at dataStart, read from the 16-bit value that follows the group-end
    /// indices.
    /// </summary>
    private int indexLength = 0;
    private int entryCount = 0;
    private int[] primaryValues;
    private int[] secondaryValues;
    private bool[] boolValues;
    private int[] groupStarts;
    private int dataStart;
    private int flagsStart;
    private int primaryStart;
    private int secondaryStart;
    private int flagsLength;
    private int primaryLength;
    private int secondaryLength;
    /// <summary>
    /// Bit masks within each flag byte. A set Repeat bit means the next flag byte is a repeat
    /// count.
    /// </summary>
    private static int FlagBool = 1;
    private static int FlagPrimaryShort = 2;
    private static int FlagSecondaryShort = 4;
    private static int FlagRepeat = 8;
    private static int FlagPrimarySameOrPositive = 16;
    private static int FlagSecondarySameOrPositive = 32;
    protected override void Prepare() {
        if (stopRequested) {
            return;
        }
        if (stopRequested) {
            return;
        }
        if (GetData().Size() == 0) {
            indexLength = 0;
            entryCount = 0;
            dataStart = 0;
            flagsStart = 0;
            primaryStart = 0;
            secondaryStart = 0;
        } else {
            indexLength = BinaryBuffer.ReadUInt16(10 + (BaseOffset() * 2));
            dataStart = 10 + ((BaseOffset() + 1) * 2);
            flagsStart = dataStart + indexLength;
            // Each group-end index is the position of its group's last entry, so the last index
            // plus one is the total entry count.
            entryCount = GetSegmentSize(BaseOffset() - 1) + 1;
            primaryValues = new int[entryCount];
            secondaryValues = new int[entryCount];
            boolValues = new bool[entryCount];
            // Sizing pass: it walks the flags only to learn how many bytes the flags and both
            // value streams take. primaryStart depends on flagsLength and secondaryStart on
            // primaryLength, so these lengths are needed first.
            DecodeEntries(false);
            primaryStart = flagsStart + flagsLength;
            secondaryStart = primaryStart + primaryLength;
            groupStarts = new int[BaseOffset() + 1];
            groupStarts[0] = 0;
            for (int i = 0; i < groupStarts.Length - 1; i++) {
                // Example: group-end values 2 and 5 give groupStarts [0, 3, 6] and six entries,
                // with entries 0-2 in group 0 and 3-5 in group 1.
                groupStarts[i + 1] = GetSegmentSize(i) + 1;
            }
            // Second pass, now with the offsets known. It advances w, u and r exactly as the
            // sizing pass did, so both passes agree on the lengths.
            DecodeEntries(true);
            // Total bytes the decode consumed; rbs() minus this total is passed to SetExtraValue.
            int a = 10 + (BaseOffset() * 2) + 2 + indexLength + flagsLength + primaryLength + secondaryLength;
            SetExtraValue(rbs() - a);
            // Only the non-empty branch sets this flag, so later calls skip the decode.
            stopRequested = true;
        }
    }
    private void DecodeEntries(bool a) {
        int i;
        int o = 0;
        int u, r, w;
        int kk = 0;
        w = 0;
        u = 0;
        r = 0;
        for (i = 0; i < entryCount; i++) {
            // kk counts how many more times the current flag is reused. A Repeat flag applies to
            // this entry and to kk more, with kk taken from the next flag byte.
            if (kk == 0) {
                o = GetFlag(w++);
                if ((o & FlagRepeat) == FlagRepeat) {
                    kk = GetFlag(w++);
                }
            }
            else {
                kk--;
            }
            if (a) {
                boolValues[i] = ((o & FlagBool) == FlagBool);
            }
            // With the Short bit set, one byte is read and the SameOrPositive bit gives its sign
            // (set means positive, clear means negative). With Short clear and SameOrPositive
            // clear, a signed 16-bit value is read. With Short clear and SameOrPositive set, no
            // bytes are read and the delta stays 0 from the fresh array.
            if ((o & FlagPrimaryShort) == FlagPrimaryShort) {
                if (a) {
                    primaryValues[i] = BinaryBuffer.ReadByte(primaryStart + u);
                    primaryValues[i] *= ((o & FlagPrimarySameOrPositive) == FlagPrimarySameOrPositive) ? 1 : -1;
                }
                u++;
            }
            else if ((o & FlagPrimarySameOrPositive) != FlagPrimarySameOrPositive) {
                if (a) {
                    primaryValues[i] = BinaryBuffer.ReadInt16(primaryStart + u);
                }
                u += 2;
            }
            if (a) {
                if (i > 0) {
                    // The stored values are deltas summed into running totals. For example, deltas
                    // +10, -3 and a same entry give 10, 7, 7.
                    primaryValues[i] += primaryValues[i - 1];
                }
            }
            // The secondary stream follows the same rules, using its own bits and its own byte
            // counter r.
            if ((o & FlagSecondaryShort) == FlagSecondaryShort) {
                if (a) {
                    secondaryValues[i] = BinaryBuffer.ReadByte(secondaryStart + r);
                    secondaryValues[i] *= ((o & FlagSecondarySameOrPositive) == FlagSecondarySameOrPositive) ? 1 : -1;
                }
                r++;
            }
            else if ((o & FlagSecondarySameOrPositive) != FlagSecondarySameOrPositive) {
                if (a) {
                    secondaryValues[i] = BinaryBuffer.ReadInt16(secondaryStart + r);
                }
                r += 2;
            }
            if (a) {
                if (i > 0) {
                    secondaryValues[i] += secondaryValues[i - 1];
                }
            }
        }
        // These byte counts set primaryStart and secondaryStart once the sizing pass has finished.
        flagsLength = w;
        primaryLength = u;
        secondaryLength = r;
    }
    private int GetFlag(int i) {
        return BinaryBuffer.ReadByte(flagsStart + i);
    }
    public int GetSegmentSize(int i) {
        // Group-end index i is the 16-bit value at offset 10 + 2i.
        return (BinaryBuffer.ReadUInt16(i * 2 + 10));
    }
    public override int ComputeLength() {
        Prepare();
        return indexLength;
    }
    public override ByteSource GetSource() {
        Prepare();
        // Returns the indexLength bytes that follow the length field.
        return BinaryBuffer.Slice(dataStart, ComputeLength());
    }
    public int GetGroupCount(int i) {
        Prepare();
        // A group at or beyond BaseOffset() reports no entries. In the example above, group 1 has
        // 6 - 3 = 3 entries.
        if (i >= BaseOffset()) {
            return 0;
        }
        return groupStarts[i + 1] - groupStarts[i];
    }
    public int GetPrimaryValue(int a, int s) {
        Prepare();
        // The array index is groupStarts[a] + s; only the array's own bounds are checked.
        return primaryValues[groupStarts[a] + s];
    }
    public int GetSecondaryValue(int a, int s) {
        Prepare();
        return secondaryValues[groupStarts[a] + s];
    }
    public bool GetBoolValue(int a, int s) {
        Prepare();
        return boolValues[groupStarts[a] + s];
    }
    public string Dump() {
        Prepare();
        // After the base summary and the length, adds one line per entry with its group, position,
        // primary, secondary and bool values.
        System.Text.StringBuilder n = new System.Text.StringBuilder(Summary());
        n.Append(StringTable.Lookup(-823327006) + ComputeLength() + StringTable.Lookup(-823263786));
        for (int i = 0; i < BaseOffset(); i++) {
            for (int fs = 0; fs < GetGroupCount(i); fs++) {
                n.Append(StringTable.Lookup(-823328295) + i + StringTable.Lookup(-823327098) + fs + StringTable.Lookup(-823327042) + GetPrimaryValue(i, fs) + StringTable.Lookup(-823353236) + GetSecondaryValue(i, fs) + StringTable.Lookup(-823353236) + GetBoolValue(i, fs) + StringTable.Lookup(-823312624));
            }
        }
        return n.ToString();
    }
    internal sealed class TableBase : Segment3.SegmentMarker {
        protected TableBase() {
        }
    }
    internal sealed class TableView : Aspose.Xps.ResourceWrapperBase.ChildWrapperBase {
        /// <summary>
        /// Slice(m, u) takes a start and a length, as in GetSource's Slice(dataStart,
        /// ComputeLength()).
        /// </summary>
        public TableView(BigEndianWriter a, int m, int u) : base(a.Slice(m, u)) {
        }
        public TableView(ByteSource a, int m, int u) : base(a.Slice(m, u)) {
        }
    }
}
