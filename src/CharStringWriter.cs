/*
 * Serializes glyphs into three byte streams: a main stream of headers, counts and point flags, a
 * stream of extracted numeric values, and a stream of leftover raw segment bytes. WriteCharStrings
 * walks every glyph of a CharMapTable in index order and sends each one through WriteSegment to
 * the writer for empty, packed or composite glyphs. Each of these writers appends to the main
 * stream with WriteShort, WriteUnsigned and WriteDelta. Trailing segment data goes either whole
 * into the third stream or through WritePackedSegmentData, which moves leading value runs into the
 * second stream. The Get...Bytes methods copy each stream's contents once writing is done.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class CharStringWriter
{
    /// <summary>
    /// When true, WriteSegmentData routes segment bytes through WritePackedSegmentData; when false,
    /// it copies them unchanged into the segment-types stream after a zero count.
    /// </summary>
    private readonly bool m_SimplifyGeometry;
    /// <summary> 
    /// Memory stream for path geometry
    /// </summary>
    private readonly StreamWriter m_PathStreamWriter;
    /// <summary>
    /// Memory stream for points
    /// </summary>
    private readonly StreamWriter m_PointCoordStreamWriter;
    /// <summary>
    /// Memory stream for segment Types
    /// </summary>
    private readonly StreamWriter m_SegmentTypesStreamWriter;

    public CharStringWriter(bool paramSimplify)
    {
        m_SimplifyGeometry = paramSimplify;
        m_PathStreamWriter = new StreamWriter(new MemoryStream());
        // AutoFlush makes anything written through a writer reach its memory stream at once, so it
        // stays in order with the raw bytes this class writes straight to BaseStream.
        m_PathStreamWriter.AutoFlush = true;
        m_PointCoordStreamWriter = new StreamWriter(new MemoryStream());
        m_PointCoordStreamWriter.AutoFlush = true;
        m_SegmentTypesStreamWriter = new StreamWriter(new MemoryStream());
        m_SegmentTypesStreamWriter.AutoFlush = true;
    }

    /// <summary>
    /// Simplification is on by default.
    /// </summary>
    public CharStringWriter() : this(true)
    {
    }

    /// <summary>
    /// Glyph i is read from the glyph data table at the offset and length given by the offset
    /// table. The output therefore holds one record for each index from 0 to GetGlyphCount() - 1,
    /// back to back with no separators.
    /// </summary>
    public void WriteCharStrings(CharMapTable paramPath)
    {
        GlyphOffsetTable geometries = (GlyphOffsetTable)paramPath.FindGlyph(CodePointIds.Loca);
        int geoCount = geometries.GetGlyphCount();

        GlyphDataTable s = (GlyphDataTable)paramPath.FindGlyph(CodePointIds.Glyf);

        for (int i = 0; i < geoCount; i++)
        {
            int mapX = geometries.GetOffset(i);
            int mapY = geometries.GetLength(i);

            Segment3 geometry = s.GetGlyph(mapX, mapY);
            this.WriteSegment(geometry);
        }
    }
    

    /// <summary>
    /// Three shapes are written: a null or empty glyph as a zero short, a PackedIndexTable and a
    /// CompositeSegment. A glyph of any other type adds nothing to any stream.
    /// </summary>
    private void WriteSegment(Segment3 paramGeometry)
    {
        try
        {
            // The leading short tells the forms apart: 0 for an empty glyph, the group count for a
            // packed glyph and -1 (0xFFFF) for a composite.
            if (paramGeometry == null || paramGeometry.rbs() == 0)
            {
                this.WriteShort(0);
            }
            else if (paramGeometry is PackedIndexTable)
            {
                this.WritePackedTable((PackedIndexTable)paramGeometry);
            }
            else if (paramGeometry is CompositeSegment)
            {
                this.WriteCompound((CompositeSegment)paramGeometry);
            }
        }
        catch (System.IO.IOException e)
        {
            // I/O failures from the writers are rethrown as a general Exception, with the original
            // as the inner exception.
            throw new Exception(StringTable.Lookup(-823327053), e);
        }
    }

    /// <summary>
    /// Both branches write the same header to the main stream, a value count and then a tail
    /// length. Here the count is 0 and the whole data is the tail.
    /// </summary>
    private void WriteSegmentData(Segment3 paramGeometry)
    {
        if(m_SimplifyGeometry)
        {
            WritePackedSegmentData(paramGeometry);
            return;
        }
        int nMaxSize = paramGeometry.ComputeLength();
        
        WriteUnsigned(m_PathStreamWriter, 0);
        WriteUnsigned(m_PathStreamWriter, nMaxSize);

        if (nMaxSize > 0)
        {
            paramGeometry.GetSource().WriteTo(m_SegmentTypesStreamWriter);
        }
    }

    /// <summary>
    /// Writes to the main stream, in order: the group count as a short, one compressed size per
    /// group, one flag byte per point, all point payload bytes, then the segment data. Flag bytes
    /// go straight to the main stream, while WriteDelta sends payloads to a temporary writer. That
    /// writer is appended only after the last point, so every flag comes before every payload.
    /// </summary>
    private void WritePackedTable(PackedIndexTable paramGeometry)
    {
        int nMopstCount = paramGeometry.BaseOffset();
        WriteShort(nMopstCount);

        // Write down actual numbers of vertex for each mopst
        for (int i = 0; i < nMopstCount; i++)
        {
            // The first group's size is written one less than its real count, so groups of 4 and 3
            // points are written as 3 and 3. A first group of 0 points would give -1, and
            // WriteUnsigned throws on that.
            WriteUnsigned(m_PathStreamWriter, paramGeometry.GetGroupCount(i) - (i == 0 ? 1 : 0));
        }

        // Write mopst itself
        StreamWriter sw = new System.IO.StreamWriter(new MemoryStream());
        sw.AutoFlush = true;
        // The previous point starts at (0, 0) and carries over between groups, so only the very
        // first point is measured from the origin. Points (10, 5) then (12, 5) give deltas (10, 5)
        // and (2, 0).
        int lastPointX = 0;
        int lastPointY = 0;
        int deltax, deltay;

        byte[] outByte;
        for (int i = 0; i < nMopstCount; i++)
        {
            int figureSize = paramGeometry.GetGroupCount(i);
            for (int j = 0; j < figureSize; j++)
            {
                int pointX, pointY;
                pointX = paramGeometry.GetPrimaryValue(i, j);
                pointY = paramGeometry.GetSecondaryValue(i, j);
                deltax = pointX - lastPointX;
                deltay = pointY - lastPointY;
                WriteDelta(sw, paramGeometry.GetBoolValue(i, j),  deltax, deltay);
                lastPointX = pointX;
                lastPointY = pointY;
            }
        }
        outByte = ((MemoryStream)sw.BaseStream).ToArray();
        m_PathStreamWriter.BaseStream.Write(outByte, 0, outByte.Length);

        // Segment data is written only when there is at least one group.
        if (nMopstCount > 0)
        {
            this.WriteSegmentData(paramGeometry);
        }
    }

    /// <summary>
    /// Writes the -1 marker and four header shorts. For each component it then writes the flags,
    /// the glyph index, two arguments and any transform bytes, and finally the segment data if the
    /// last component asks for it.
    /// </summary>
    private void WriteCompound(CompositeSegment paramGeometry)
    {
        bool hasBezier = false;
        this.WriteShort(-1);

        this.WriteShort(paramGeometry.ValueAt2());
        this.WriteShort(paramGeometry.ValueAt4());
        this.WriteShort(paramGeometry.ValueAt6());
        this.WriteShort(paramGeometry.ValueAt8());
        for (int i = 0; i < paramGeometry.GetComponentCount(); i++)
        {
            int type = paramGeometry.GetComponentFlags(i);
            this.WriteShort(type);
            // Only the last component's flag is kept, so the trailing data is written only when
            // the final component has the HasInstructions bit set.
            hasBezier = (type & CompositeSegment.HasInstructions) != 0;

            this.WriteShort(paramGeometry.GetComponentGlyphIndex(i));

            // A clear ops bit stores each argument as one byte, keeping only its low 8 bits; a set
            // bit stores each as a two-byte short.
            if ((type & CompositeSegment.ops) == 0)
            {
                m_PathStreamWriter.BaseStream.WriteByte((byte)paramGeometry.GetFirstArgument(i));
                m_PathStreamWriter.BaseStream.WriteByte((byte)paramGeometry.GetSecondArgument(i));
            }
            else
            {
                this.WriteShort(paramGeometry.GetFirstArgument(i));
                this.WriteShort(paramGeometry.GetSecondArgument(i));
            }

            // Transform bytes are appended raw, without a length of their own.
            if (paramGeometry.GetTransformSize(i) != 0)
            {
                try
                {
                    byte[] outB = paramGeometry.GetTransformBytes(i);
                    m_PathStreamWriter.BaseStream.Write(outB, 0, outB.Length);
                }
                catch (IOException)
                {
                }
            }
        }

        if (hasBezier)
        {
            this.WriteSegmentData(paramGeometry);
        }
    }

    /// <summary>
    /// Write to m_PathStreamWriter
    /// </summary>        
    private void WriteShort(int paramVal)
    {
        // Writes the low 16 bits big-endian: 300 becomes 0x01 0x2C and -1 becomes 0xFF 0xFF.
        m_PathStreamWriter.BaseStream.WriteByte((byte)(paramVal >> 8));
        m_PathStreamWriter.BaseStream.WriteByte((byte)(paramVal & 0xff));
    }

    /// <summary>
    /// Write unsigned integer compressed to byte stream
    /// </summary>
    /// <param name="paramStreamWriter">writer</param>
    /// <param name="paramVal">value</param>
    private static void WriteUnsigned(StreamWriter paramStreamWriter, int paramVal)
    {
        // Negative values have no encoding and throw InvalidOperationException.
        if (paramVal < 0)
        {
            throw new InvalidOperationException();
        }
        // Values 0-252 take one byte. 253-505 take 255 and then value - 253, so 300 gives 255, 47.
        // 506-761 take 254 and then value - 506, so 600 gives 254, 94. Larger values take 253 and
        // a big-endian short, so 1000 gives 253, 0x03, 0xE8.
        if (paramVal < 0xfd)
        {
            paramStreamWriter.BaseStream.WriteByte((byte)paramVal);
        }
        else if (paramVal < 0x1fa)
        {
            paramStreamWriter.BaseStream.WriteByte((byte)255);
            paramStreamWriter.BaseStream.WriteByte((byte)(paramVal - 0xfd));
        }
        else if (paramVal < 0x2fa)
        {
            paramStreamWriter.BaseStream.WriteByte((byte)254);
            paramStreamWriter.BaseStream.WriteByte((byte)(paramVal - 0x1fa));
        }
        else
        {
            paramStreamWriter.BaseStream.WriteByte((byte)253);
            paramStreamWriter.BaseStream.WriteByte((byte)(paramVal >> 8));
            paramStreamWriter.BaseStream.WriteByte((byte)(paramVal & 0xff));
        }
    }

    /// <summary>
    /// Write signed integer compressed to byte stream
    /// </summary>
    /// <param name="paramStreamWriter">writer</param>
    /// <param name="paramVal">value</param>
    private static void WriteSigned(StreamWriter paramStreamWriter, int paramVal)
    {

        // Math.Abs throws OverflowException for int.MinValue, which has no positive counterpart.
        int absVal = Math.Abs(paramVal);

        // A negative value is written as a 250 prefix byte followed by the encoding of its
        // magnitude.
        if (paramVal < 0)
        {
            paramStreamWriter.BaseStream.WriteByte((byte)250);
        }
        // Magnitudes 0-249 take one byte. 250-499 take 255 and then abs - 250, and 500-755 take
        // 254 and then abs - 500. Anything larger takes 253 and a big-endian short. For -260 the
        // bytes are 250, 255, 10.
        if (absVal < 0xfa)
        {
            paramStreamWriter.BaseStream.WriteByte((byte)absVal);
        }
        else if (absVal < 0x1f4)
        {
            paramStreamWriter.BaseStream.WriteByte((byte)255);
            paramStreamWriter.BaseStream.WriteByte((byte)(absVal - 0xfa));
        }
        else if (absVal < 0x2f4)
        {
            paramStreamWriter.BaseStream.WriteByte((byte)254);
            paramStreamWriter.BaseStream.WriteByte((byte)(absVal - 0x1f4));
        }
        else
        {
            paramStreamWriter.BaseStream.WriteByte((byte)253);
            paramStreamWriter.BaseStream.WriteByte((byte)(absVal >> 8));
            paramStreamWriter.BaseStream.WriteByte((byte)(absVal & 0xff));
        }
    }

    /// <summary>
    /// Encodes one point move as a flag byte in the main stream plus one to four payload bytes in
    /// paramStreamWriter. The flag selects the band and also holds the signs and the top bits of
    /// the magnitudes.
    /// </summary>
    private void WriteDelta(StreamWriter paramStreamWriter, bool paramIsAbsoluteCoord, int paramDeltaX, int paramDeltaY)
    {
        int absDeltaX = Math.Abs(paramDeltaX);
        int absDeltaY = Math.Abs(paramDeltaY);

        // A true paramIsAbsoluteCoord adds nothing, while false adds 128, the flag's top bit;
        // every band below fits in 0-127.
        int absolute = paramIsAbsoluteCoord ? 0 : 128;

        int deltaSign1;
        int deltaSign2;
        if (paramDeltaX < 0)
            deltaSign1 = 0;
        else
            deltaSign1 = 1;
        if (paramDeltaY < 0)
            deltaSign2 = 0;
        else
            deltaSign2 = 1;

        // Bit 0 is set when deltaX is zero or positive, bit 1 when deltaY is.
        int deltaSign = deltaSign1 + 2 * deltaSign2;


        // Vertical moves below 1280 give flag 2 * (|dy| >> 8) + sign, in 0-9, and one payload byte
        // with the low 8 bits. For dy = -300, 300 is 0x12C, so the flag is 2 and the payload is
        // 0x2C.
        if (paramDeltaX == 0 && absDeltaY < 1280)
        {
            m_PathStreamWriter.BaseStream.WriteByte((byte)(absolute + ((absDeltaY & 3840) >> 7) + deltaSign2));
            paramStreamWriter.BaseStream.WriteByte((byte)(absDeltaY & 255));
        }
        else if (paramDeltaY == 0 && absDeltaX < 1280)
        {
            // Horizontal moves use the same scheme, shifted to flags 10-19.
            m_PathStreamWriter.BaseStream.WriteByte((byte)(absolute + 10 + ((absDeltaX & 3840) >> 7) + deltaSign1));
            paramStreamWriter.BaseStream.WriteByte((byte)(absDeltaX & 255));
        }
        else if (absDeltaX < 65 && absDeltaY < 65)
        {
            // Both deltas are nonzero here, because zero-delta moves in range were taken above, so
            // subtracting 1 never goes negative. Bits 4-5 of |dx|-1 and |dy|-1 go into the flag
            // (20-83) and bits 0-3 into one payload byte. For dx = 5, dy = -3 the flag is 20 + 0 +
            // 0 + 1 = 21 and the payload is (4 << 4) | 2 = 0x42.
            m_PathStreamWriter.BaseStream.WriteByte((byte)(absolute + 20 + ((absDeltaX - 1) & 48) + (((absDeltaY - 1) & 48) >> 2) + deltaSign));
            paramStreamWriter.BaseStream.WriteByte((byte)((((absDeltaX - 1) & 15) << 4) | ((absDeltaY - 1) & 15)));
        }
        else if (absDeltaX < 769 && absDeltaY < 769)
        {
            // Bits 8-9 of |dx|-1 (0-2, times 12) and of |dy|-1 (0-2, times 4) go into the flag,
            // giving 84-119. Both low bytes follow as payload.
            m_PathStreamWriter.BaseStream.WriteByte((byte)(absolute + 84 + 12 * ((absDeltaX - 1 & 768) >> 8) + ((absDeltaY - 1 & 768) >> 6) + deltaSign));
            paramStreamWriter.BaseStream.WriteByte((byte)(absDeltaX - 1 & 255));
            paramStreamWriter.BaseStream.WriteByte((byte)(absDeltaY - 1 & 255));
        }
        else if (absDeltaX < 0x1000 && absDeltaY < 0x1000)
        {
            // Three payload bytes hold |dx| and |dy| as 12 bits each; the flags are 120-123.
            m_PathStreamWriter.BaseStream.WriteByte((byte)(absolute + 120 + deltaSign));
            paramStreamWriter.BaseStream.WriteByte((byte)(absDeltaX >> 4));
            paramStreamWriter.BaseStream.WriteByte((byte)((absDeltaX & 0xf) << 4 | (absDeltaY >> 8)));
            paramStreamWriter.BaseStream.WriteByte((byte)(absDeltaY & 0xff));

        }
        else
        {
            // Four payload bytes hold the low 16 bits of each magnitude; the flags are 124-127.
            m_PathStreamWriter.BaseStream.WriteByte((byte)(absolute + 124 + deltaSign));
            paramStreamWriter.BaseStream.WriteByte((byte)(absDeltaX >> 8));
            paramStreamWriter.BaseStream.WriteByte((byte)(absDeltaX & 0xff));
            paramStreamWriter.BaseStream.WriteByte((byte)(absDeltaY >> 8));
            paramStreamWriter.BaseStream.WriteByte((byte)(absDeltaY & 0xff));
        }
    }

    /// <summary>
    /// Splits the segment data into leading value runs and a raw tail. The run values go to the
    /// number stream, the two counts to the main stream, and the tail to the segment-types stream.
    /// </summary>
    private void WritePackedSegmentData(Segment3 paramGeometry)
    {
        int nMaxSize = paramGeometry.ComputeLength();
        ByteSource iterator = paramGeometry.GetSource();
        int pos = 0;
        List<int> vertexs = new List<int>();
        while (pos + 1 < nMaxSize)
        {
            int begin = pos;
            int v = iterator.ReadByte(begin++);
            int numUnpacked = 0;
            int bytesToUnpack = 0;
            
            // Opcode 64 or 65 takes its item count from the next byte, with 1- or 2-byte items.
            // Opcodes 176-183 carry 1-8 one-byte items and 184-191 carry 1-8 two-byte items. Any
            // other opcode ends the scan.
            if (v == 64 || v == 65)
            {
                numUnpacked = iterator.ReadByte(begin++);
                bytesToUnpack = (v & 1) + 1;
            }
            else if (v >= 176 && v < 192)
            {
                numUnpacked = 1 + (v & 7);
                bytesToUnpack = ((v & 8) >> 3) + 1;
            }

            else
                break;

            // A run longer than the remaining data ends the scan without being consumed, so its
            // bytes stay in the tail.
            if (begin + bytesToUnpack * numUnpacked > nMaxSize)
                break;

            for (int i = 0; i < numUnpacked; i++)
            {
                if(bytesToUnpack == 1 )
                    vertexs.Add(iterator.ReadByte(begin));
                else
                    vertexs.Add(iterator.ReadInt16(begin));

                begin += bytesToUnpack;
            }

            pos = begin;
        }

        // Take raw count of unpacked elements.
        int vertexBuffCount = vertexs.Count;

        // Trace: data 0xB1, 5, 7, 0x2B of length 4 gives opcode 177 with two one-byte items, 5 and
        // 7, and pos 3. The loop then stops because 4 < 4 fails, so the count is 2 and the
        // one-byte tail goes to the segment-types stream.
        int remainBufferSize = nMaxSize - pos;

        WriteUnsigned(m_PathStreamWriter, vertexBuffCount);
        WriteUnsigned(m_PathStreamWriter, remainBufferSize);

        WriteVertexList(m_PointCoordStreamWriter, vertexs);

        // add Tail if any.
        if (remainBufferSize > 0)
            ((ByteSource)iterator.Slice(pos)).WriteTo(m_SegmentTypesStreamWriter);
    }

    /// <summary>
    /// Writes each value with WriteSigned. A value equal to the values two before and two after it
    /// is written instead as the single byte 251 or 252, and some later values are then dropped,
    /// tracked by the skipedVertex bitmask.
    /// </summary>
    private static void WriteVertexList(StreamWriter paramStreamWriter, List<int> paramArray)
    {
        int count = paramArray.Count;
        int skipedVertex = 0;
        for (int iVertex = 0; iVertex < count; iVertex++)
        {
            // skipedVertex is shifted right once per index: an odd value drops the current index,
            // an even value writes it.
            if ((skipedVertex & 1) == 0)
            {
                int vertexValue = paramArray[iVertex];

                if (skipedVertex == 0 && iVertex >= 2 && iVertex + 2 < count
                    && vertexValue == paramArray[iVertex - 2]
                    && vertexValue == paramArray[iVertex + 2])
                {
                    if (iVertex + 4 < count && vertexValue == paramArray[iVertex + 4])
                    {
                        // 252 covers five equal values at steps of two. With 20 (binary 10100) the
                        // following indexes are written, dropped, written, dropped, so i+1 and i+3
                        // stay while i+2 and i+4 go.
                        paramStreamWriter.BaseStream.WriteByte((byte)252);
                        skipedVertex = 20;
                    }
                    else
                    {
                        // 251 covers three equal values: with 4 (binary 100), index i+1 is written
                        // and i+2 is dropped. Values 7, 3, 7, 9, 7 come out as 7, 3, 251, 9.
                        paramStreamWriter.BaseStream.WriteByte((byte)251);
                        skipedVertex = 4;
                    }
                }
                else
                {
                    WriteSigned(paramStreamWriter, paramArray[iVertex]);
                }
            }
            skipedVertex >>= 1;
        }
    } 


    /// <summary>
    /// Each getter returns a new copy of one stream's bytes, so it can be called more than once and
    /// between writes.
    /// </summary>
    public byte[] GetCharStringBytes()
    {
        return ((MemoryStream)m_PathStreamWriter.BaseStream).ToArray();
    }

    public byte[] GetNumberBytes()
    {
        return ((MemoryStream)m_PointCoordStreamWriter.BaseStream).ToArray();
    }

    public byte[] GetSubrBytes()
    {
        return ((MemoryStream)m_SegmentTypesStreamWriter.BaseStream).ToArray();
    }
}
