/*
 * Collects unrelated helpers that share no state: a holder for a double array, a list of 32-bit
 * words read from and written to streams, a sorted int-keyed list on parallel arrays, an LZ
 * compressor, and an attribute holding names. The compressor's static Compress runs one pass on a
 * fresh instance. Encode sizes the offset digits from the input length, builds three Huffman trees
 * over a BitWriter and prepends a 7168-byte seeded prefix. EncodeAll then chooses between matches,
 * repeat codes and literals at each position, finding matches through linked lists keyed by
 * two-byte pairs, newest first.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

/// <summary>
/// Wraps an array reference that starts null. SetValues stores the caller's array itself, so
/// changes made through either reference are seen by both.
/// </summary>
internal sealed class DoubleArrayHolder
{
    private double[] values = null;

    public DoubleArrayHolder()
    { }

    public double[] GetValues()
    {
        return values;
    }

    public void SetValues(double[] newValues)
    {
        values = newValues;
    }
}

internal class WordBuffer
{
    private readonly List<uint> words = new List<uint>();

    internal WordBuffer()
    {
    }

    /// <summary>
    /// Rewinds the stream and reads Length / 4 little-endian words, ignoring any 1 to 3 trailing
    /// bytes: a 10-byte stream yields 2 words.
    /// </summary>
    internal WordBuffer(Stream stream)
    {
        stream.Position = 0;
        ReadWords(stream, (int)stream.Length / 4);
    }

    internal void ReadWords(Stream stream, int count)
    {
        BinaryReader reader = new BinaryReader(stream, System.Text.Encoding.Unicode);
        for (int i = 0; i < count; i++)
            words.Add(reader.ReadUInt32());
    }

    /// <summary>
    /// Writes each word in order and returns the stream positioned at its end, so callers must
    /// reset Position before reading it back.
    /// </summary>
    internal MemoryStream ToStream()
    {
        MemoryStream stream = new MemoryStream();
        BinaryWriter writer =
            new BinaryWriter(stream, System.Text.Encoding.Unicode);
        for (uint i = 0; i < words.Count; i++)
            writer.Write(this[i]);
        return stream;
    }

    internal void AddWord(uint word)
    {
        words.Add(word);
    }

    internal uint this[uint index]
    {
        get
        {
            return (words[(int)index]);
        }
        set
        {
            words[(int)index] = value;
        }
    }

    internal int GetWordCount()
    {
        return words.Count;
    }
}

/// <summary>
/// Keeps keys[0..count) in ascending order, with each value in the slot matching its key. A
/// negative BinarySearch result is used as the bitwise complement of the insertion point.
/// DebuggerStepThrough makes the debugger step over these members.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
internal sealed class SortedKeyValueList
{
    private int[] keys = null;

    private object[] values = null;

    private int count;

    public SortedKeyValueList()
    {
        keys = new int[16];
        values = new object[16];
    }

    /// <summary>
    /// A capacity of 0 is allowed; the first insert then grows both arrays to 16.
    /// </summary>
    public SortedKeyValueList(int capacity)
    {
        if (capacity < 0)
            throw new ArgumentOutOfRangeException(StringTable.Lookup(-823313486));
        keys = new int[capacity];
        values = new object[capacity];
    }

    /// <summary>
    /// Rejects a key that is already present; the indexer setter overwrites instead.
    /// </summary>
    public void Add(int key, object value)
    {
        int index = ArrayHelper.BinarySearch(keys, 0, count, key);
        if (index >= 0)
            throw new ArgumentException(StringTable.Lookup(-823313497));
        Insert(~index, key, value);
    }

    public int GetCapacity()
    {
        return keys.Length;
    }

    /// <summary>
    /// Reallocates both arrays and copies the first count entries. A capacity below count throws. A
    /// capacity of 0 resets to 16 empty slots rather than empty arrays, so TrimToSize on an empty
    /// list leaves capacity 16.
    /// </summary>
    public void SetCapacity(int capacity)
    {
        if (capacity == keys.Length)
        {
            return;
        }

        if (capacity < count)
            throw new ArgumentOutOfRangeException(StringTable.Lookup(-823314345));
        if (capacity > 0)
        {
            int[] newKeys = new int[capacity];
            object[] newValues = new object[capacity];

            if (count > 0)
            {
                Array.Copy(keys, 0, newKeys, 0, count);
                Array.Copy(values, 0, newValues, 0, count);
            }

            keys = newKeys;
            values = newValues;
        }
        else
        {
            keys = new int[16];
            values = new object[16];
        }
    }

    public int GetCount()
    {
        return count;
    }

    public void Clear()
    {
        count = 0;
        keys = new int[16];
        values = new object[16];
    }

    /// <summary>
    /// Returns a list with the same capacity but no entries: count is zeroed and both arrays are
    /// fresh, so nothing is copied.
    /// </summary>
    public SortedKeyValueList Clone()
    {
        SortedKeyValueList copy = (SortedKeyValueList)MemberwiseClone();
        copy.count = 0;
        copy.keys = new int[keys.Length];
        copy.values = new object[values.Length];
        return copy;
    }

    public bool ContainsKey(int key)
    {
        return ((IndexOfKey(key)) >= 0);
    }

    public bool HasKey(int key)
    {
        return ((IndexOfKey(key)) >= 0);
    }

    public bool ContainsValue(object value)
    {
        return ((IndexOfValue(value)) >= 0);
    }

    /// <summary>
    /// Doubles the capacity, or starts at 16 from a zero-length array, and uses minimum if that is
    /// larger: 16 slots become 32.
    /// </summary>
    private void EnsureCapacity(int minimum)
    {
        int capacity = keys.Length == 0 ? 16 : keys.Length * 2;
        if (capacity < minimum)
            capacity = minimum;
        SetCapacity(capacity);
    }

    public object GetValueAt(int index)
    {
        if (index < 0 || index >= count)
            throw new ArgumentOutOfRangeException(StringTable.Lookup(-823314360));
        return values[index];
    }

    public int GetKeyAt(int index)
    {
        if (index < 0 || index >= count)
            throw new ArgumentOutOfRangeException(StringTable.Lookup(-823314307));
        return keys[index];
    }

    /// <summary>
    /// Getting a missing key returns null, which cannot be told apart from a stored null. Setting
    /// overwrites an existing key or inserts a new one in sorted position.
    /// </summary>
    public object this[int key]
    {
        get
        {
            int index = IndexOfKey(key);
            if (index < 0)
                return (null);
            else
                return (values[index]);
        }
        set
        {
            int index = ArrayHelper.BinarySearch(keys, 0, count, key);
            if (index >= 0)
            {
                values[index] = value;
                return;
            }
            Insert(~index, key, value);
        }
    }

    public int IndexOfKey(int key)
    {
        int index = ArrayHelper.BinarySearch(keys, 0, count, key);
        if (index < 0)
            return -1;
        return (index);
    }

    /// <summary>
    /// Compares with Equals over the used slots only, so the index of the first matching value is
    /// returned.
    /// </summary>
    public int IndexOfValue(object value)
    {
        return Array.IndexOf(values, value, 0, count);
    }

    /// <summary>
    /// Grows the arrays when full, then shifts entries from index one slot right to open a gap.
    /// index must be the insertion point, or the keys stop being sorted.
    /// </summary>
    private void Insert(int index, int key, object value)
    {
        if (count == keys.Length)
        {
            EnsureCapacity(count + 1);
        }
        if (index < count)
        {
            Array.Copy(keys, index, keys, index + 1, count - index);
            Array.Copy(values, index, values, index + 1, count - index);
        }
        keys[index] = key;
        values[index] = value;
        count++;
    }

    /// <summary>
    /// Shifts later entries left and clears the freed last slot, so the arrays hold no reference to
    /// the removed value.
    /// </summary>
    public void RemoveAt(int index)
    {
        if (index < 0 || index >= count)
            throw new ArgumentOutOfRangeException(StringTable.Lookup(-823314314));
        count--;
        if (index < count)
        {
            Array.Copy(keys, index + 1, keys, index, count - index);
            Array.Copy(values, index + 1, values, index, count - index);
        }
        keys[count] = 0;
        values[count] = null;
    }

    public void Remove(int key)
    {
        int index = IndexOfKey(key);
        if (index >= 0)
            RemoveAt(index);
    }

    public void SetValueAt(int index, object value)
    {
        if (index < 0 || index >= count)
            throw new ArgumentOutOfRangeException(StringTable.Lookup(-823314325));
        values[index] = value;
    }

    public void TrimToSize()
    {
        SetCapacity(count);
    }
}

internal sealed class LzCompressor
{
    private readonly BitWriter writer;

    private readonly bool headerFlag;

    private int inputLength;

    private HuffmanTree offsetTree = null;

    private HuffmanTree lengthTree = null;

    private HuffmanTree literalTree = null;

    /// <summary>
    /// Number of 3-bit digits needed for the largest offset. ComputeOffsetParameters sets it
    /// together with maxOffset and the literal alphabet layout below.
    /// </summary>
    private int offsetDigits = 1;

    private int maxOffset = 0;

    /// <summary>
    /// Literal-alphabet symbols meaning the same byte as 2, 4 or 6 bytes back. They follow the 256
    /// byte values and 8 length symbols per offset digit count.
    /// </summary>
    private int repeat2Code = 0;

    private int repeat4Code = 0;

    private int repeat6Code = 0;

    private int symbolCount = 0;

    private byte[] buffer = null;

    /// <summary>
    /// One linked list per two-byte value, 65536 in all. Each node records where that pair starts,
    /// and newer nodes sit nearer the head.
    /// </summary>
    private LzCompressor.MatchNode[] hashHeads = null;

    /// <summary>
    /// Int32.MaxValue, so in practice only the 256-node visit cap in FindLongestMatch cuts chains.
    /// </summary>
    private int maxDistance = DefaultMaxDistance;

    private LzCompressor()
    {
        writer = new BitWriter();
        headerFlag = false;
    }

    /// <summary>
    /// Offsets at or above this use a minimum match length of 3 instead of 2, and 2-byte matches
    /// are taken only below it.
    /// </summary>
    private static int FarOffsetThreshold = 512;

    private static int MinOffset = 1;

    private static int OffsetBits = 3;

    private static int MinMatchLength = 2;

    private static int FarMinMatchLength = 3;

    private static int LengthBits = 3;

    /// <summary>
    /// Static fields initialize in textual order, so LengthBits must stay above this line. Each
    /// length group carries 2 data bits plus a continuation bit.
    /// </summary>
    private static int LengthStep = LengthBits - 1;

    /// <summary>
    /// Size of the seeded area ahead of the input in buffer. InitializePrefix fills exactly 6144 +
    /// 1024 = 7168 bytes.
    /// </summary>
    private static int PrefixSize = 7168;

    private static int DefaultMaxDistance = Int32.MaxValue;

    /// <summary>
    /// ComputeOffsetParameters reads inputLength, so that assignment has to come first. The tree
    /// sizes then depend on the symbol count it sets.
    /// </summary>
    private void Encode(byte[] data)
    {
        writer.WriteFlag(headerFlag);
        inputLength = data.Length;
        ComputeOffsetParameters(inputLength);
        offsetTree = new HuffmanTree(writer, 1 << OffsetBits);
        lengthTree = new HuffmanTree(writer, 1 << LengthBits);
        literalTree = new HuffmanTree(writer, symbolCount);
        buffer = new byte[PrefixSize + inputLength];
        Array.Copy(data, 0, buffer, PrefixSize, inputLength);
        EncodeAll();
        writer.Flush();
    }

    /// <summary>
    /// Picks the fewest 3-bit digits whose range 8^digits covers the input length. 1000 bytes need
    /// 4 digits (8, 64, 512, then 4096), giving repeat codes 288, 289 and 290 and 291 literal
    /// symbols.
    /// </summary>
    private void ComputeOffsetParameters(int length)
    {
        offsetDigits = 1;
        maxOffset = MinOffset + (1 << (OffsetBits * offsetDigits)) - 1;
        while (maxOffset < inputLength)
        {
            offsetDigits++;
            maxOffset = MinOffset + (1 << (OffsetBits * offsetDigits)) - 1;
        }
        repeat2Code = 256 + (1 << LengthBits) * offsetDigits;
        repeat4Code = repeat2Code + 1;
        repeat6Code = repeat4Code + 1;
        symbolCount = repeat6Code + 1;
    }

    /// <summary>
    /// Writes the input length as a 24-bit field. Then, at each position, it either emits a match
    /// (a length symbol followed by offset digits) or emits a single byte.
    /// </summary>
    private void EncodeAll()
    {
        InitializePrefix();
        writer.WriteBits(inputLength, 24);
        int start;
        int[] offset;
        int length;
        int step;
        byte value;
        int digits;
        int position;
        int end = inputLength + PrefixSize;
        offset = new int[1];
        for (position = PrefixSize; position < end;)
        {
            start = position;
            // FindBestMatch hashes the current position itself. The loop below adds the remaining
            // length - 1 positions so later searches can match inside this copy.
            length = FindBestMatch(position++, offset);
            if (length > 0)
            {
                digits = GetOffsetDigits(offset[0]);
                WriteLength(length, offset[0], digits);
                WriteOffset(offset[0], digits);
                for (step = 1; step < length; step++)
                    InsertHash(position++);
                continue;
            }
            value = buffer[start];
            // A byte equal to the one 2, 4 or 6 back is sent as that repeat code, checking the
            // nearest first; otherwise it is sent as its own literal symbol.
            if (start >= 2 && value == buffer[start - 2])
            {
                literalTree.WriteCode(repeat2Code);
            }
            else if (start >= 4 && value == buffer[start - 4])
            {
                literalTree.WriteCode(repeat4Code);
            }
            else if (start >= 6 && value == buffer[start - 6])
            {
                literalTree.WriteCode(repeat6Code);
            }
            else
            {
                literalTree.WriteCode(buffer[start] & 0xFF);
            }
        }
    }

    /// <summary>
    /// Seeds the first 7168 bytes and hashes each one. It writes high then low for every high 0-31
    /// and low 0-95 (6144 bytes), then each byte value 0-255 four times (1024 bytes), ending
    /// exactly at PrefixSize.
    /// </summary>
    private void InitializePrefix()
    {
        hashHeads = new LzCompressor.MatchNode[0x10000];
        int position = 0;
        for (int high = 0; high < 32; high++)
        {
            for (int low = 0; low < 96; low++)
            {
                buffer[position] = (byte)high;
                InsertHash(position++);
                buffer[position] = (byte)low;
                InsertHash(position++);
            }
        }
        for (int i = 0; position < PrefixSize && i < 256; i++)
        {
            buffer[position] = (byte)i;
            InsertHash(position++);
            buffer[position] = (byte)i;
            InsertHash(position++);
            buffer[position] = (byte)i;
            InsertHash(position++);
            buffer[position] = (byte)i;
            InsertHash(position++);
        }
    }

    /// <summary>
    /// Adds lazy choices on top of FindLongestMatch and returns 0 for a literal. It drops the match
    /// here when a match one byte later has at least the same gain and a lower per-byte cost,
    /// counting the literal needed first. For matches over 3 bytes, it tries ending one byte early
    /// when the following match then gets longer and cheaper. It drops 2-byte matches that a repeat
    /// code plus a literal would beat.
    /// </summary>
    private int FindBestMatch(int position, int[] offset)
    {
        int length, start, nextLength;
        int[] matchOffset = new int[1];
        int[] matchCost, nextCost;
        int[] matchGain = new int[1];
        matchCost = new int[1];
        start = position;
        length = FindLongestMatch(position, matchOffset, matchGain, matchCost);
        InsertHash(position++);
        if (matchGain[0] > 0)
        {
            int[] nextGain, shorterCost;
            int shorterLength;
            int[] nextOffset = new int[1];
            nextGain = new int[1];
            nextCost = new int[1];
            nextLength = FindLongestMatch(position, nextOffset, nextGain, nextCost);
            int literalCost = literalTree.GetCodeLength(buffer[start] & 0xFF);
            if (nextGain[0] >= matchGain[0] && matchCost[0] > (nextCost[0] * nextLength + literalCost) / (nextLength + 1))
            {
                length = 0;
            }
            else if (length > 3)
            {
                nextLength = FindLongestMatch(start + length, nextOffset, nextGain, nextCost);
                if (nextLength >= 2)
                {
                    int shorterDigits;
                    int[] shorterOffset = new int[1];
                    int[] shorterGain = new int[1];
                    shorterCost = new int[1];
                    shorterLength = FindLongestMatch(start + length - 1, shorterOffset, shorterGain, shorterCost);
                    if (shorterLength > nextLength && shorterCost[0] < nextCost[0])
                    {
                        // Ending one byte earlier with the same source start raises the offset by
                        // one.
                        shorterDigits = GetOffsetDigits(matchOffset[0] + 1);
                        int lengthCost = GetLengthCost(length - 1, matchOffset[0] + 1, shorterDigits);
                        int offsetCost = GetOffsetCost(matchOffset[0] + 1, shorterDigits);
                        int total = lengthCost + offsetCost + shorterCost[0] * shorterLength;
                        if ((matchCost[0] * length + nextCost[0] * nextLength) / (length + nextLength) > total / (length - 1 + shorterLength))
                        {
                            length--;
                            matchOffset[0]++;
                        }
                    }
                }
            }
            if (length == 2)
            {
                if (start >= 2 && buffer[start] == buffer[start - 2])
                {
                    int repeatCost = literalTree.GetCodeLength(repeat2Code);
                    if (matchCost[0] * 2 > repeatCost + literalTree.GetCodeLength(buffer[start + 1] & 0xFF))
                    {
                        length = 0;
                    }
                }
                else if (start >= 1 && start + 1 < buffer.Length && buffer[start + 1] == buffer[start - 1])
                {
                    int repeatCost = literalTree.GetCodeLength(repeat2Code);
                    if (matchCost[0] * 2 > literalCost + repeatCost)
                    {
                        length = 0;
                    }
                }
            }
        }
        offset[0] = matchOffset[0];
        return length;
    }

    /// <summary>
    /// Walks the chain for the two bytes at position and scores each candidate as the literal cost
    /// of its bytes minus its length and offset costs. It returns the length with the best positive
    /// gain, and passes back that match's offset, gain and per-byte cost through the one-element
    /// arrays. It returns 0 when no candidate gains.
    /// </summary>
    private int FindLongestMatch(int position, int[] offset, int[] gain, int[] costPerByte)
    {
        int length, candidate, distance, cost;
        int maxCached = 32;
        int bestLength;
        LzCompressor.MatchNode node;
        int[] literalCosts = new int[maxCached + 1];
        int bestOffset, bestGain, matchCost, limit, cacheLimit;
        int remaining = buffer.Length - position;
        bestLength = 0;
        bestOffset = 0;
        bestGain = 0;
        int cached, hash, visited, digits;
        int bestCost = 0;
        cached = 0;
        if (remaining > 1)
        {
            hash =
                ((buffer[position] & 0xFF) << 8) | (buffer[position + 1] & 0xFF);
            LzCompressor.MatchNode previous = null;
            visited = 0;
            for (node = hashHeads[hash]; node != null;
                 node = node.next)
            {
                candidate = node.position;
                distance = position - candidate;
                visited++;
                // Chains run newest first, so cutting here also prunes the older nodes for every
                // later search. A cut at the first node empties the list.
                if ((visited > 256) || (distance > maxDistance))
                {
                    if (hashHeads[hash] == node)
                    {
                        hashHeads[hash] = null;
                        break;
                    }
                    previous.next = null;
                    break;
                }
                // Capping the length at the distance keeps the source from overlapping the bytes
                // being encoded, so offsets are always at least 1.
                limit = position - candidate;
                if (remaining < limit)
                    limit = remaining;
                if (limit >= MinMatchLength)
                {
                    // The two-byte hash key is exact, so the first two bytes already match and
                    // comparison starts at the third.
                    candidate += 2;
                    length = 2;
                    while (length < limit && buffer[candidate] == buffer[position + length])
                    {
                        candidate++;
                        length++;
                    }
                    if (length >= MinMatchLength)
                    {
                        // The offset is measured from the end of the source: at position 100,
                        // copying 4 bytes from 90 gives 10 - 4 + 1 = 7.
                        distance = distance - length + 1;
                        if (distance <= maxOffset)
                        {
                            if (length != 2 || distance < FarOffsetThreshold)
                            {
                                // Scores only candidates that are longer, closer, or at least
                                // bestLength - 1 long and within 8 times the best offset.
                                // Candidates at least as long as the best are also scored within
                                // 16 times the best offset.
                                if (length > bestLength || distance <= bestOffset
                                    || (length > bestLength - 2
                                        && (distance <= bestOffset << OffsetBits
                                            || (length >= bestLength && distance <= bestOffset << (OffsetBits + 1)))))
                                {
                                    cost = 0;
                                    int matchGain;
                                    // Literal costs are cached as prefix sums up to 32 bytes, and
                                    // longer matches extrapolate with the average. If the first 32
                                    // bytes cost 320, a 40-byte match costs 320 + 10 * 8 = 400.
                                    if (length > cached)
                                    {
                                        cacheLimit = length;
                                        if (cacheLimit > maxCached)
                                            cacheLimit = maxCached;
                                        for (int index = cached; index < cacheLimit; index++)
                                        {
                                            byte value = buffer[position + index];
                                            literalCosts[index + 1] =
                                                literalCosts[index] +
                                                literalTree.GetCodeLength(value & 0xFF);
                                        }
                                        cached = cacheLimit;
                                        if (length > maxCached)
                                        {
                                            cost = literalCosts[maxCached];
                                            cost = cost +
                                                   cost / maxCached * (length - maxCached);
                                        }
                                        else
                                        {
                                            cost = literalCosts[length];
                                        }
                                    }
                                    else
                                    {
                                        cost = literalCosts[length];
                                    }
                                    if (cost > bestGain)
                                    {
                                        digits = GetOffsetDigits(distance);
                                        matchCost = GetLengthCost(length, distance, digits);
                                        // Subtracts digits << 16 before calling GetOffsetCost, so
                                        // that call is made only for candidates still ahead of
                                        // bestGain after this deduction.
                                        if (cost - matchCost - (digits << 16) > bestGain)
                                        {
                                            matchCost += GetOffsetCost(distance, digits);
                                            matchGain = cost - matchCost;
                                            if (matchGain > bestGain)
                                            {
                                                bestGain = matchGain;
                                                bestLength = length;
                                                bestOffset = distance;
                                                bestCost = matchCost;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                previous = node;
            }
        }
        costPerByte[0] = bestLength > 0 ? bestCost / bestLength : 0;
        offset[0] = bestOffset;
        gain[0] = bestGain;
        return (bestLength);
    }

    /// <summary>
    /// The digit count is the ceiling of HighestBitIndex(offset - 1) / 3, since adding 2 before
    /// dividing rounds up.
    /// </summary>
    private static int GetOffsetDigits(int offset)
    {
        int digits =
            (HuffmanTree.HighestBitIndex(offset - MinOffset) + OffsetBits - 1) /
            OffsetBits;
        return (digits);
    }

    /// <summary>
    /// Encodes length minus the minimum (3 for offsets of 512 or more, else 2) in 2-bit groups from
    /// the top, setting a flag bit in each group when more follow. The first group goes through the
    /// literal tree at 256 + symbol + (digits - 1) * 8, which also carries the offset digit count;
    /// symbol 5 with 2 digits is 269. Later groups use the length tree.
    /// </summary>
    private void WriteLength(int length, int offset, int digits)
    {
        int width;
        int bits, mask;
        if (offset >= FarOffsetThreshold)
        {
            length -= FarMinMatchLength;
        }
        else
        {
            length -= MinMatchLength;
        }
        bits = HuffmanTree.HighestBitIndex(length);

        for (width = LengthStep; width < bits;)
        {
            width += LengthStep;
        }
        mask = 1 << (width - 1);
        int symbol = bits > LengthStep ? 2 : 0;
        if ((length & mask) != 0)
            symbol |= 1;
        mask >>= 1;
        symbol <<= 1;
        if ((length & mask) != 0)
            symbol |= 1;
        mask >>= 1;
        literalTree.WriteCode(256 + symbol + (digits - 1) * (1 << LengthBits));
        for (width = bits - LengthStep; width >= 1; width -= LengthStep)
        {
            symbol = width > LengthStep ? 2 : 0;
            if ((length & mask) != 0)
                symbol |= 1;
            mask >>= 1;
            symbol <<= 1;
            if ((length & mask) != 0)
                symbol |= 1;
            mask >>= 1;
            lengthTree.WriteCode(symbol);
        }
    }

    /// <summary>
    /// Mirrors WriteLength step for step but sums code lengths instead of writing. The two must
    /// change together, or match scoring drifts from the real output.
    /// </summary>
    private int GetLengthCost(int length, int offset, int digits)
    {
        int width = 0, bits;
        int mask;
        if (offset >= FarOffsetThreshold)
        {
            length -= FarMinMatchLength;
        }
        else
        {
            length -= MinMatchLength;
        }
        bits = HuffmanTree.HighestBitIndex(length);
        for (width = LengthStep; width < bits;)
        {
            width += LengthStep;
        }
        mask = 1 << (width - 1);
        int symbol = bits > LengthStep ? 2 : 0;
        if ((length & mask) != 0)
            symbol |= 1;
        mask >>= 1;
        symbol <<= 1;
        if ((length & mask) != 0)
            symbol |= 1;
        mask >>= 1;
        int cost = literalTree.GetCodeLength(
            (256 + symbol + (digits - 1) * (1 << LengthBits)));
        for (width = bits - LengthStep; width >= 1; width -= LengthStep)
        {
            symbol = width > LengthStep ? 2 : 0;
            if ((length & mask) != 0)
                symbol |= 1;
            mask >>= 1;
            symbol <<= 1;
            if ((length & mask) != 0)
                symbol |= 1;
            mask >>= 1;
            cost += lengthTree.GetCodeLength(symbol);
        }
        return (cost);
    }

    /// <summary>
    /// Writes offset - 1 as base-8 digits, most significant first: offset 100 with 3 digits writes
    /// 99 as 1, 4, 3.
    /// </summary>
    private void WriteOffset(int offset, int digits)
    {
        offset -= MinOffset;
        int mask = (1 << OffsetBits) - 1;
        int shift = (digits - 1) * OffsetBits;
        while (shift >= 0)
        {
            offsetTree.WriteCode((int)((offset >> shift) & mask));
            shift -= OffsetBits;
        }
    }

    private int GetOffsetCost(int offset, int digits)
    {
        int cost = 0;
        offset -= MinOffset;
        int mask = (1 << OffsetBits) - 1;
        int shift = (digits - 1) * OffsetBits;
        while (shift >= 0)
        {
            cost +=
                (int)(offsetTree.GetCodeLength((int)((offset >> shift) & mask)));
            shift -= OffsetBits;
        }
        return (cost);
    }

    /// <summary>
    /// Links position - 1 under the pair ending at position, so a search at p finds only pairs
    /// starting before p. Position 0 has no pair and is skipped.
    /// </summary>
    private void InsertHash(int position)
    {
        byte value = buffer[position];

        if (position > 0)
        {
            LzCompressor.MatchNode node = new LzCompressor.MatchNode();
            int hash = (((buffer[position - 1]) & 0xFF) << 8) |
                        (value & 0xFF);
            node.position = position - 1;
            node.next = hashHeads[hash];
            hashHeads[hash] = node;
        }
    }

    private byte[] GetResult()
    {
        return writer.ToByteArray();
    }

    public static byte[] Compress(byte[] data)
    {
        LzCompressor compressor = new LzCompressor();
        compressor.Encode(data);
        return compressor.GetResult();
    }

    public static int GetPrefixSize()
    {
        return PrefixSize;
    }

    private sealed class MatchNode
    {
        internal int position = 0;

        internal MatchNode next = null;
    }
}

/// <summary>
/// Stores the constructor arguments as a new array of one, two or three names. The Names setter
/// replaces it with any array, null included.
/// </summary>
[AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
[Note("Autoporter attribute - not needed in java.")]
internal sealed class StringListAttribute : Attribute
{
    private string[] names = null;

    public StringListAttribute(string name)
    {
        string[] list = { name };
        this.Names = list;
    }

    public StringListAttribute(string first, string second)
    {
        string[] list = { first, second };
        this.Names = list;
    }

    public StringListAttribute(string first, string second, string third)
    {
        string[] list = { first, second, third };
        this.Names = list;
    }

    public string[] Names
    {
        get
        {
            return (names);
        }
        set
        {
            names = value;
        }
    }
}
