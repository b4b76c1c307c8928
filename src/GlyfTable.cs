/*
 * Reads TrueType glyph outlines from glyf data and also rebuilds the table. On the read path, each
 * glyph's loca byte range is paired with its hmtx/hhea metrics. Simple glyphs decode into flag and
 * coordinate buffers, and composite glyphs decode recursively into transformed component lists. On
 * the rebuild path, Reset empties loca, hmtx, hhea and maxp. MergeChunks then walks two key-sorted
 * glyph sets in order, and each glyph goes through EncodeEntry and then AppendGlyph. Once the
 * table is marked modified, reads come from BuildSource at DataOffset 0, and Export writes the
 * glyphs held in encodedGlyphs.
 */
using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Reading relies on the sibling loca, hmtx, hhea, maxp and head tables reached through Font().
/// Writing mutates those same tables, so they must all come from one font.
/// </summary>
internal class GlyfTable : GlyphTableBase, IGlyphLoader
{
    /// <summary>
    /// Encoded glyph bodies in the order EncodeEntry produced them; BuildSource and Export
    /// concatenate them in this order.
    /// </summary>
    List<byte[]> encodedGlyphs = new List<byte[]>();
    /// <summary>
    /// Maps a face-and-code key from GetKey to a position in encodedGlyphs, so a glyph met twice is
    /// encoded once and composites can find their components' new indices.
    /// </summary>
    Dictionary<string, ushort> glyphIndices = new Dictionary<string, ushort>();

    internal GlyfTable(FontFileInfo info, FontFile2 file) : base(info, file)
    {
    }

    internal GlyfTable(FontFace face, uint offset, uint length, uint checkSum) : base(face, offset, length, checkSum)
    {
    }

    public virtual bool IsIndexInRange(int index)
    {
        // Valid indices run from 0 to the maxp glyph count minus one; with a count of 10, index 10
        // is rejected.
        return index >= 0 && index < Font().Maxp().GetCount();
    }

    public virtual LayerItem LoadEntry(int index)
    {
        return ReadEntry(index);
    }

    internal void ReadComponents(int index, IComponentVisitor visitor)
    {
        // Lists the component glyph ids of a composite glyph without building any geometry, by
        // stepping over each component record's variable-length tail.
        BinaryInput input = new BinaryInput(Source().GetGlyphData(index));
        try
        {
            uint start = Font().Loca().Offsets().Get(index);

            // Equal loca offsets for index and index + 1 mean the glyph has no bytes, so there are
            // no components to report.
            if (Math.Abs((int)(Font().Loca().Offsets().Get(index + 1) - start)) <= 0)
            {
                return;
            }

            // Glyph offsets in loca are relative to the table start, so the table's own offset is
            // added while the data still comes from the file.
            input.Seek(DataOffset() + start);

            // A non-negative contour count marks a simple glyph, which has no components.
            if (input.ReadShort() >= 0)
            {
                return;
            }

            // Skips the four 16-bit bounding-box values that follow the contour count.
            input.Seek(input.Position() + 8);

            ushort flags;
            int skip;
            do
            {
                flags = input.ReadUShort();
                CodePointRange glyph = new CodePointRange(input.ReadUShort());

                // The visitor receives each component id only once, even when a glyph uses the
                // same component several times.
                if (!visitor.Contains(glyph))
                {
                    visitor.Add(glyph);
                }

                // Without the more-components bit (32), this record is the last, so the method
                // returns before computing a skip it does not need.
                if ((flags & 32) == 0)
                {
                    return;
                }

                // Flag 1 means the two offset arguments are 16-bit words (4 bytes); otherwise they
                // are two bytes.
                if ((flags & 1) != 0)
                {
                    skip = 4;
                }
                else
                {
                    skip = 2;
                }

                // The transform bits are tested in order: a single scale (8) adds 2 bytes,
                // separate x/y scales (64) add 4. For example, flags 1|32|64 give 4 + 4 = 8 bytes
                // to skip.
                if ((flags & 8) != 0)
                {
                    skip += 2;
                }
                else if ((flags & 64) != 0)
                {
                    skip += 4;
                }

                // A full 2x2 transform (128) adds four F2Dot14 values, 8 bytes.
                if ((flags & 128) != 0)
                {
                    skip += 8;
                }

                input.Seek(input.Position() + skip);
            }
            while ((flags & 32) != 0);
        }
        finally
        {
            input.Dispose();
        }
    }

    LayerItem ReadEntry(int index)
    {
        LayerItem item;
        FontData source;

        // An unmodified table reads the glyph straight from the font file. After Reset, the glyph
        // comes from a buffer built out of the newly encoded glyphs, where DataOffset is 0.
        if (!IsModified())
        {
            source = Source().GetGlyphData(index);
        }
        else
        {
            source = BuildSource();
        }

        BinaryInput input = new BinaryInput(source);

        try
        {
            int depth = 0;
            ReadGlyph(input, index, out item, ref depth);
            // The units-per-em from head is stored on every returned item, including the empty
            // fallback below.
            item.SetZoom2((int)Font().Head().UnitsPerEm());
        }
        catch (EndOfStreamException ex)
        {
            // A truncated glyph does not abort loading: the index and exception text are logged
            // and an empty glyph is returned in its place.
            NoOpLogger.Log(string.Format(StringTable.Lookup(-823276392), index, ex.ToString()));
            item = new LayerItem();
            item.SetZoom2((int)Font().Head().UnitsPerEm());
            item.SetSymbol2(GlyphFlag.Empty); // let it be empty glyph
        }
        finally
        {
            input.Dispose();
        }

        return item;
    }

    void ReadGlyph(BinaryInput input, int index, out LayerItem item, ref int depth)
    {
        uint start;
        uint end;

        // A per-glyph table source hands over only this glyph's bytes, so the whole input is the
        // range; otherwise the range comes from consecutive loca offsets.
        if (Source() is IFontTableSource)
        {
            start = 0;
            end = (uint)input.Length();
        }
        else
        {
            start = Font().Loca().Offsets().Get(index);
            end = Font().Loca().Offsets().Get(index + 1);
        }

        double bearing = 0;
        double minY = 0;
        double advance = 0;
        double offsetY = 0;

        BoundsBox bounds = new BoundsBox();
        bearing = 0;
        minY = 0;

        if (Font().Hmtx() != null)
        {
            // With a single hmtx record, that record's advance is shared by every glyph, and
            // glyphs after the first take their bearing from the extra bearing list.
            if (Font().Hmtx().Records().Count() == 1)
            {
                advance = Font().Hmtx().Records().Get(0).Advance;

                // Glyph 0 has the record's bearing; each later glyph has its own in the bearing list.
                if (index == 0)
                {
                    bearing = Font().Hmtx().Records().Get(0).Bearing;
                }
                else if (index - 1 < Font().Hmtx().Bearings().Length)
                {
                    bearing = Font().Hmtx().Bearings()[index - 1];
                }
            }
            else if (index <= Font().Hmtx().Records().Count() - 1)
            {
                // Indices covered by the long metric records take both advance and bearing from
                // their own record.
                advance = Font().Hmtx().Records().Get(index).Advance;
                bearing = Font().Hmtx().Records().Get(index).Bearing;
            }
            else if (index < Font().Maxp().GetCount())
            {
                // Glyphs beyond the records but within the maxp count reuse the last advance, and
                // their bearing sits at index minus record count. For example, with 10 records
                // glyph 12 reads Bearings()[2].
                advance = Font().Hmtx().LastAdvance();

                int extra = index - Font().Hmtx().Records().Count();

                if (extra >= 0 && extra < Font().Hmtx().Bearings().Length)
                {
                    bearing = Font().Hmtx().Bearings()[extra];
                }
            }
            else if (Font().Hhea() != null)
            {
                // For indices beyond the maxp count the hhea default advance is used, and the
                // bearing follows the same offset rule when the list reaches it.
                advance = Font().Hhea().DefaultAdvance();

                int overflow = index - Font().Hmtx().Records().Count();

                if (overflow >= 0 && overflow < Font().Hmtx().Bearings().Length)
                {
                    bearing = Font().Hmtx().Bearings()[overflow];
                }
            }
        }

        // Only glyphs with a non-empty loca range have a header to read; empty ones skip straight
        // to the empty-glyph branch.
        if (Math.Abs((int)(end - start)) > 0) // not empty
        {
            input.Seek(DataOffset() + start);
            short contourCount = input.ReadShort();

            short xMin = input.ReadFWord();
            short yMin = input.ReadFWord();
            short xMax = input.ReadFWord();
            short yMax = input.ReadFWord();
            // The bounds keep the order they are read in: yMin goes into Top and yMax into Bottom.
            // EncodeEntry writes Top before Bottom, so the header order is kept.
            bounds = new BoundsBox();
            bounds.Left = xMin;
            bounds.Right = xMax;
            bounds.Top = yMin;
            bounds.Bottom = yMax;
            // The vertical offset is the glyph's yMin, while MinY stays 0.
            offsetY = yMin;

            // A contour count of 0 or more is a simple outline; a negative count (conventionally
            // -1) introduces component records.
            if (contourCount > -1) // simple glyph
            {
                item = new LayerItem();
                ReadSimpleGlyph(input, index, item, start, contourCount);
            }
            else // compond glyph
            {
                MergedGeometry composite = new MergedGeometry();
                item = composite;
                // The depth is passed by reference through every nested composite and is never
                // decremented, so it counts every composite glyph read in the whole tree, not just
                // the nesting level.
                ReadCompositeGlyph(input, index, ref depth, composite);

                // Once 50 composites have been read, the result is flagged empty rather than kept
                // as a partial shape.
                if (depth >= 50)
                {
                    item.SetSymbol2(GlyphFlag.Empty);
                }
            }
        }
        else // empty glyph
        {
            item = new LayerItem();
            // An empty glyph still gets a style carrying its index and zero bytes, so GetKey can
            // key it and EncodeEntry can copy it as a zero-length body.
            item.SetStyle(new LayerItem.ItemStyle(Source(), new CodePointRange(index), new byte[0]));
            AccumulatorBuffer empty = AccumulatorBuffer.Empty();
            item.SetSource((ObjectFactory)empty);
        }

        // Metrics from hmtx and the header bounds are stored on the item for every branch, empty
        // glyphs included.
        item.SetMinX(bearing);
        item.SetMinY(minY);
        item.SetOffsetXValue(advance);
        item.SetOffsetYValue(offsetY);
        item.SetEnvelope(bounds);
    }

    private void ReadSimpleGlyph(BinaryInput input, int index, LayerItem item, uint start, short contourCount)
    {
        // Zero contours means no point data follows, so an empty buffer is attached and nothing
        // more is read.
        if (contourCount == 0)
        {
            AccumulatorBuffer empty = AccumulatorBuffer.Empty();
            item.SetSource((ObjectFactory)empty);
            return;
        }

        // The buffer is attached to the item before filling, so the item exposes the same arrays
        // that are populated below.
        AccumulatorBuffer buffer = AccumulatorBuffer.Create();
        item.SetSource((ObjectFactory)buffer);

        buffer.ContourCount = contourCount;
        buffer.EndPoints = new ushort[contourCount];

        for (int contour = 0; contour < contourCount; contour++)
        {
            buffer.EndPoints[contour] = input.ReadUShort();
        }

        ushort instructionLength = input.ReadUShort();
        byte[] instructions = new byte[instructionLength];

        for (int k = 0; k < instructionLength; k++)
        {
            instructions[k] = input.ReadByte();
        }

        buffer.Instructions = instructions;
        buffer.PointCount = 0;

        // The point count is the largest contour end index plus one. End points 3, 7 and 5 give 8
        // points, even when the list is not in ascending order.
        foreach (ushort endPoint in buffer.EndPoints)
        {
            if (buffer.PointCount < endPoint)
            {
                buffer.PointCount = endPoint;
            }
        }

        ++buffer.PointCount;

        buffer.TouchedX = new bool[buffer.PointCount];
        buffer.TouchedY = new bool[buffer.PointCount];

        buffer.Flags = new byte[buffer.PointCount];
        {
            byte flag;

            for (int point = 0; point < buffer.PointCount; point++)
            {
                flag = input.ReadByte();
                buffer.Flags[point] = flag;

                // Flag bit 8 means the next byte repeats this flag that many more times. Flags
                // 0x09 followed by 3 fill four points, and the loop stops early rather than write
                // past the point count.
                if ((byte)(flag & 8) != 0)
                {
                    int repeat = input.ReadByte();

                    for (int n = 0; n < repeat && point + 1 < buffer.PointCount; n++)
                    {
                        point++;
                        buffer.Flags[point] = flag;
                    }
                }
            }

            short[] xDeltas = new short[buffer.PointCount];
            buffer.X = new double[buffer.PointCount];

            for (int point = 0; point < buffer.PointCount; point++)
            {
                // For x, bit 2 selects a one-byte delta with bit 16 as its sign (set is positive).
                // Without bit 2, bit 16 means "same as previous" (delta 0), and otherwise a signed
                // 16-bit delta follows. Flags 0x12 with byte 5 give +5; flags 0x02 with byte 5
                // give -5.
                if ((buffer.Flags[point] & 2) != 0)
                {
                    if ((buffer.Flags[point] & 16) != 0)
                    {
                        xDeltas[point] = input.ReadByte();
                    }
                    else
                    {
                        xDeltas[point] = (short)-(input.ReadByte());
                    }
                }
                else if ((buffer.Flags[point] & 16) != 0)
                {
                    xDeltas[point] = 0;
                }
                else
                {
                    xDeltas[point] = input.ReadShort();
                }

                // Coordinates are running sums of deltas across all contours. Deltas 10, -3 and 4
                // give x values 10, 7 and 11.
                if (point == 0)
                {
                    buffer.X[point] = xDeltas[point];
                }
                else
                {
                    buffer.X[point] = xDeltas[point] + buffer.X[point - 1];
                }
            }

            short[] yDeltas = new short[buffer.PointCount];
            buffer.Y = new double[buffer.PointCount];

            for (int point = 0; point < buffer.PointCount; point++)
            {
                // The y pass mirrors the x pass with bit 4 for the short form and bit 32 for its
                // sign or repeat. It starts right after the last x byte, so the x pass must finish
                // first.
                if ((buffer.Flags[point] & 4) != 0)
                {
                    if ((buffer.Flags[point] & 32) != 0)
                    {
                        yDeltas[point] = input.ReadByte();
                    }
                    else
                    {
                        yDeltas[point] = (short)-(input.ReadByte());
                    }
                }
                else if ((buffer.Flags[point] & 32) != 0)
                {
                    yDeltas[point] = 0;
                }
                else
                {
                    yDeltas[point] = input.ReadShort();
                }

                if (point == 0)
                {
                    buffer.Y[point] = yDeltas[point];
                }
                else
                {
                    buffer.Y[point] = yDeltas[point] + buffer.Y[point - 1];
                }
            }

            {
                // After decoding, the glyph's raw bytes from its start up to the end of the y
                // coordinates are read again into the style. EncodeEntry can copy these unchanged
                // when the face matches.
                uint end = (uint)input.Position();
                input.Seek(DataOffset() + start);

                {
                    byte[] data = input.ReadBytes((int)(end - (DataOffset() + start)));
                    item.SetStyle(new LayerItem.ItemStyle(Source(), new CodePointRange(index), data));
                }
            }
        }
    }

    internal bool HasEntry(LayerItem item)
    {
        // Items with the default style have no key, so they are never counted as already encoded.
        if (item.Style() != LayerItem.ItemStyle.Default)
        {
            string key = GetKey(item);
            return glyphIndices.ContainsKey(key);
        }

        return false;
    }

    internal ushort GetChunkIndex(LayerItem item)
    {
        // The key must already be in the map, because the dictionary indexer throws otherwise;
        // callers check with HasEntry first.
        string key = GetKey(item);
        return glyphIndices[key];
    }

    void ReadCompositeGlyph(BinaryInput input, int index, ref int depth, MergedGeometry shape)
    {
        // The depth increases once per composite glyph entered and is shared with every component
        // read below it.
        ++depth;

        ushort flags, component;
        AffineMatrix matrix;

        do
        {
            flags = input.ReadUShort();
            component = input.ReadUShort();
            matrix = new AffineMatrix();
            int argX, argY;

            // Flag 1 selects signed 16-bit arguments; otherwise they are signed bytes.
            if ((flags & 1) != 0)
            {
                argX = input.ReadShort();
                argY = input.ReadShort();
            }
            else
            {
                argX = input.ReadSByte();
                argY = input.ReadSByte();
            }

            // Only one transform form is read: a uniform scale (8), separate x and y scales (64),
            // or a full 2x2 matrix (128). With none set the matrix keeps its default values.
            if ((flags & 8) != 0)
            {
                matrix.SetA(input.ReadF2Dot14());
                matrix.SetD(matrix.A());
            }
            else if ((flags & 64) != 0)
            {
                matrix.SetA(input.ReadF2Dot14());
                matrix.SetD(input.ReadF2Dot14());
            }
            else if ((flags & 128) != 0)
            {
                matrix.SetA(input.ReadF2Dot14());
                matrix.SetB(input.ReadF2Dot14());
                matrix.SetC(input.ReadF2Dot14());
                matrix.SetD(input.ReadF2Dot14());
            }

            // The offset scale is derived from the matrix: E takes the larger magnitude of a and
            // b, F the larger of c and d. E is doubled when |a| equals |c|, and F when |c| equals
            // |d|. For the identity (a = d = 1, b = c = 0) neither doubling applies, so E = F = 1.
            matrix.SetE(Math.Max(Math.Abs(matrix.A()), Math.Abs(matrix.B())));
            matrix.SetF(Math.Max(Math.Abs(matrix.C()), Math.Abs(matrix.D())));

            if (Math.Abs(Math.Abs(matrix.A()) - Math.Abs(matrix.C())) <= 0)
            {
                matrix.SetE(2 * matrix.E());
            }

            if (Math.Abs(Math.Abs(matrix.C()) - Math.Abs(matrix.D())) <= 0)
            {
                matrix.SetF(2 * matrix.F());
            }

            // Only with flag 2 are the arguments multiplied in as offsets. For the identity case
            // this leaves E = argX and F = argY; without the flag the arguments are not used.
            if ((flags & 2) != 0)
            {
                matrix.SetE(matrix.E() * argX);
                matrix.SetF(matrix.F() * argY);
            }

            LayerItem part;
            FontData source;
            // The position after this record's transform is saved because reading the component
            // may move the shared input.
            long position = input.Position();

            // Once 50 composites have been read, the loop stops before any further components are
            // read.
            if (depth >= 50)
            {
                break;
            }

            // A component that names the glyph itself is skipped, which stops a direct
            // self-reference from recursing.
            if (index != component)
            {
                part = null;

                if (Source() is IFontTableSource)
                {
                    source = ((IFontTableSource)Source()).GetGlyphData((int)component);

                    if (source != null)
                    {
                        BinaryInput componentInput = new BinaryInput(source);
                        ReadGlyph(componentInput, (int)component, out part, ref depth);
                    }
                }
                else
                {
                    // Without a per-glyph source, the component is read from the same input at its
                    // own loca offset, and the seek below restores the position of the next
                    // record.
                    ReadGlyph(input, (int)component, out part, ref depth);
                }

                if (part != null)
                {
                    shape.GetShapes().Add(new ResultPair(part, matrix));
                }
            }

            input.Seek(position);
        }
        while ((flags & 32) != 0);

        // Flag 256 on the last record means glyph instructions follow the component list.
        if ((flags & 256) != 0)
        {
            byte[] instructions = new byte[input.ReadShort()];

            for (int k = 0; k < instructions.Length; k++)
            {
                instructions[k] = input.ReadByte();
            }

            ((AccumulatorBuffer)((LayerItem)shape).GetSource()).Instructions = instructions;

            try
            {
                // When the font has hints, the font-level program runs first and its state is
                // applied to the shape. A second interpreter then runs on the shape, starting from
                // that state.
                if (Source().File().HasHints())
                {
                    HintInterpreter interpreter = new HintInterpreter(Font().Hinting().GetDecodedData(), Font().Hinting().Source());
                    interpreter.Run();
                    interpreter.State.Apply(shape);

                    interpreter = new HintInterpreter(shape, Source(), interpreter.State);
                    interpreter.Run();
                }
            }
            catch (Exception ex)
            {
                // In the default output mode, hinting failures are recorded as warnings and
                // loading continues; in any other mode they propagate.
                if (RegistryHolder.Instance().GetMode() == RegistryHolder.OutputMode.Default)
                {
                    AppHost.Current().Settings().Warnings().Add(ex);
                }
                else
                {
                    throw;
                }
            }
        }

        // Composites get a style with null data, so EncodeEntry always re-serializes them from
        // their components rather than copying bytes.
        shape.SetStyle(new LayerItem.ItemStyle(Source(), new CodePointRange(index), null));
    }

    internal void EncodeEntry(LayerItem item, out byte[] data, out bool added)
    {
        // Produces the glyf bytes for an item, but encodes each key only once. A repeat key
        // returns the stored bytes with added = false, and an item without a key is encoded every
        // time.
        string key = GetKey(item);

        if (key == null || !glyphIndices.ContainsKey(key))
        {
            // A glyph flagged empty is stored as a zero-length body, which gives it equal
            // consecutive loca offsets.
            if (item.Symbol2() == GlyphFlag.Empty)
            {
                data = new byte[0];
                encodedGlyphs.Add(data);
                added = true;

                if (key != null)
                {
                    glyphIndices[key] = (ushort)(encodedGlyphs.Count - 1);
                }

                return;
            }

            bool hasInstructions = false;
            byte[] instructions = null;
            AccumulatorBuffer buffer = item.GetSource() as AccumulatorBuffer;

            if (buffer != null && buffer.Instructions != null && buffer.Instructions.Length != 0)
            {
                hasInstructions = true;
                instructions = buffer.Instructions;
            }

            MergedGeometry composite;

            // A simple glyph whose style came from a face matching this font's base face reuses
            // the raw bytes kept during reading, instead of rebuilding them.
            if ((composite = item as MergedGeometry) == null && Source().BaseFace() != null && item.Style() != LayerItem.ItemStyle.Default && IsSameFace(Source().BaseFace(), item.Style().Face()))
            {
                data = item.Style().Data();
            }
            else if (composite != null && composite.GetShapes().Count > 0)
            {
                MemoryStream stream = new MemoryStream();

                try
                {
                    using (BigEndianWriter2 writer = new BigEndianWriter2(stream))
                    {
                        writer.Write((short)-1);
                        writer.Write((short)item.Envelope().Left);
                        writer.Write((short)item.Envelope().Top);
                        writer.Write((short)item.Envelope().Right);
                        writer.Write((short)item.Envelope().Bottom);

                        for (int part = 0; part < composite.GetShapes().Count; part++)
                        {
                            var entry = composite.GetShapes()[part];

                            // Each record is written with word arguments (1), arguments as x/y
                            // offsets (2) and a full 2x2 matrix (128). Bit 32 is set on all but
                            // the last record, and bit 256 only on the last when instructions
                            // exist.
                            ushort flags = 0;
                            flags |= 1;
                            flags |= 128;
                            flags |= 2;

                            if (part < composite.GetShapes().Count - 1)
                            {
                                flags |= 32;
                            }
                            else if (hasInstructions)
                            {
                                flags |= 256;
                            }

                            writer.Write(flags);

                            string partKey = GetKey(composite.GetShapes()[part].GetLeft());
                            // Component indices refer to positions in the new table, so every
                            // component must have been encoded earlier, or this lookup throws.
                            ushort partIndex = glyphIndices[partKey];
                            writer.Write(partIndex);

                            // E and F are truncated to integers and written as the 16-bit offset
                            // arguments.
                            int offsetX = (int)entry.GetRight().E();
                            int offsetY = (int)entry.GetRight().F();
                            writer.Write((short)offsetX);
                            writer.Write((short)offsetY);

                            // The four matrix entries follow in the a, b, c, d order that
                            // ReadCompositeGlyph reads under flag 128.
                            writer.Write(entry.GetRight().A());
                            writer.Write(entry.GetRight().B());
                            writer.Write(entry.GetRight().C());
                            writer.Write(entry.GetRight().D());
                        }

                        if (hasInstructions)
                        {
                            writer.Write((ushort)instructions.Length);

                            for (int k = 0; k < instructions.Length; k++)
                            {
                                writer.WriteByte(instructions[k]);
                            }
                        }
                    }

                    stream.Close();
                    data = stream.ToArray();
                }
                finally
                {
                    stream.Dispose();
                }
            }
            else
            {
                // Simple outlines are rebuilt from the item's path elements. A break element
                // closes the current contour, and the next drawing element opens a new one.
                List<Contour> contours = new List<Contour>();
                Contour contour = null;
                int lastX = 0;
                int lastY = 0;

                foreach (IGlyphItem element in item.Items().GetItems())
                {
                    if (element is GlyphBreak)
                    {
                        contour = null;
                    }
                    else
                    {
                        if (contour == null)
                        {
                            contour = new Contour();
                            contours.Add(contour);
                        }

                        PointElement point;
                        ArcSegment arc;
                        CubicCurveNode cubic;

                        if ((point = element as PointElement) != null)
                        {
                            // Points and arc ends both become on-curve points (flag 1); for an arc
                            // only its end point is kept.
                            AppendPoint(contour, (int)point.GetX(), (int)point.GetY(), (byte)1, ref lastX, ref lastY);
                        }
                        else if ((arc = element as ArcSegment) != null)
                        {
                            AppendPoint(contour, (int)arc.GetEndX(), (int)arc.GetEndY(), (byte)1, ref lastX, ref lastY);
                        }
                        else if ((cubic = element as CubicCurveNode) != null)
                        {
                            // A cubic segment becomes two off-curve quadratic points and one
                            // on-curve end. The first control is (3·P1 + start) / 4, so P1.x = 8
                            // from start 0 gives 6. The second is (3·P2 + P3) / 4.
                            int startX = lastX;
                            int startY = lastY;
                            AppendPoint(contour, (int)((cubic.GetPoint1X() * 3d + startX) / 4d), (int)((cubic.GetPoint1Y() * 3d + startY) / 4d), (byte)0, ref lastX, ref lastY);
                            AppendPoint(contour, (int)((cubic.GetPoint2X() * 3d + cubic.GetPoint3X()) / 4d), (int)((cubic.GetPoint2Y() * 3d + cubic.GetPoint3Y()) / 4d), (byte)0, ref lastX, ref lastY);
                            AppendPoint(contour, (int)cubic.GetPoint3X(), (int)cubic.GetPoint3Y(), (byte)1, ref lastX, ref lastY);
                        }
                    }
                }

                MemoryStream stream = new MemoryStream();

                try
                {
                    using (BigEndianWriter2 writer = new BigEndianWriter2(stream))
                    {
                        if (contours.Count > 0)
                        {
                            writer.Write((short)contours.Count);
                            writer.Write((short)item.Envelope().Left);
                            writer.Write((short)item.Envelope().Top);
                            writer.Write((short)item.Envelope().Right);
                            writer.Write((short)item.Envelope().Bottom);

                            // Contour end indices are cumulative: contours of 4 and 3 points give
                            // end points 3 and 6.
                            int total = 0;
                            foreach (var counted in contours)
                            {
                                total += counted.Count;
                                writer.Write((ushort)(total - 1));
                            }

                            // A zero instruction length is still written, because the point flags
                            // are expected right after this field.
                            if (!hasInstructions)
                            {
                                writer.Write((ushort)0);
                            }
                            else
                            {
                                writer.Write((ushort)instructions.Length);

                                for (int k = 0; k < instructions.Length; k++)
                                {
                                    writer.WriteByte(instructions[k]);
                                }
                            }

                            // All flags are written first, then all x deltas, then all y deltas.
                            // None of the short-vector bits are set, so each delta is a full
                            // signed 16-bit value.
                            foreach (var flagContour in contours)
                            {
                                for (int n = 0; n < flagContour.Count; n++)
                                {
                                    var delta = flagContour[n];
                                    writer.WriteByte(delta.flags);
                                }
                            }

                            foreach (var xContour in contours)
                            {
                                for (int n = 0; n < xContour.Count; n++)
                                {
                                    var delta = xContour[n];
                                    // Deltas run on from the previous point across contour
                                    // boundaries, because AppendPoint never resets lastX and
                                    // lastY.
                                    writer.Write((short)delta.deltaX);
                                }
                            }

                            foreach (var yContour in contours)
                            {
                                for (int n = 0; n < yContour.Count; n++)
                                {
                                    var delta = yContour[n];
                                    writer.Write((short)delta.deltaY);
                                }
                            }
                        }
                    }

                    stream.Close();
                    data = stream.ToArray();
                }
                finally
                {
                    if (stream != null)
                    {
                        stream.Dispose();
                    }
                }
            }

            // The body's index is its position in encodedGlyphs, and that index is recorded under
            // the item's key for later composites and repeat lookups.
            encodedGlyphs.Add(data);
            added = true;

            if (key != null)
            {
                glyphIndices[key] = (ushort)(encodedGlyphs.Count - 1);
            }
        }
        else
        {
            // A repeat key hands back the bytes stored the first time and reports that nothing new
            // was appended.
            ushort existing = glyphIndices[key];
            data = encodedGlyphs[existing];
            added = false;
        }
    }

    private struct ContourHandle
    {
        private Contour contour;

        public ContourHandle(Contour source)
        {
            contour = source;
        }
    }

    private sealed class Contour : List<PointDelta>
    {
        public Contour()
        {
        }
    }

    private struct PointDelta
    {
        public byte flags;
        public int deltaX;
        public int deltaY;
    }

    private static string GetKey(LayerItem item)
    {
        if (item.Style() != LayerItem.ItemStyle.Default)
        {
            // The key combines the face's hash code and the code value through a looked-up format
            // string. Items from different faces with the same code therefore get different keys.
            int faceHash = item.Style().Face().GetHashCode();
            int code = ((CodePointRange)item.Style().Code()).Value();
            return string.Format(StringTable.Lookup(-823276374), faceHash, code);
        }

        return null;
    }

    private static void AppendPoint(Contour contour, int x, int y, byte flags, ref int lastX, ref int lastY)
    {
        // Stores the point as an offset from the previous point, then advances the running
        // position. Moving from (10, 20) to (15, 12) stores a delta of (5, -8).
        PointDelta delta;
        delta = default(PointDelta);
        delta.flags |= flags;
        delta.deltaX = x - lastX;
        delta.deltaY = y - lastY;
        contour.Add(delta);
        lastX = x;
        lastY = y;
    }

    internal void MergeChunks(SortedDictionary<int, LayerItem> first, SortedDictionary<int, LayerItem> second)
    {
        // Rebuilds the glyph table from two key-sorted sets, emitting glyphs in ascending key
        // order. Positions are assigned by emission order, so gaps in the keys do not leave gaps
        // in the output. For example, first {1, 3, 5} and second {3, 4} emit 1, 3 (from second), 4
        // and 5.
        Reset();
        var firstKeys = first.Keys.GetEnumerator();
        var secondKeys = second.Keys.GetEnumerator();

        if (first.Count == 0)
        {
            AppendAll(second);
            return;
        }

        if (second.Count == 0)
        {
            AppendAll(first);
            return;
        }

        bool hasFirst = true;
        bool hasSecond = true;

        int firstKey;

        if (!firstKeys.MoveNext())
        {
            hasFirst = false;
            firstKey = int.MaxValue;
        }
        else
        {
            firstKey = firstKeys.Current;
        }

        int secondKey;

        if (!secondKeys.MoveNext())
        {
            hasSecond = false;
            secondKey = int.MaxValue;
        }
        else
        {
            secondKey = secondKeys.Current;
        }

        while (hasFirst || hasSecond)
        {
            byte[] data;
            bool added;

            // When the first set's key is lower, its glyphs are emitted until one reaches the
            // second set's current key.
            if (hasFirst && firstKey < secondKey)
            {
                if (hasSecond)
                {
                    secondKey = secondKeys.Current;
                }

                // When the first set runs out, firstKey becomes int.MaxValue so the other branch
                // drains the second set.
                while (firstKeys.Current < secondKey)
                {
                    EncodeEntry(first[firstKeys.Current], out data, out added);
                    AppendGlyph(first[firstKeys.Current], data);

                    if (!firstKeys.MoveNext())
                    {
                        hasFirst = false;
                        firstKey = int.MaxValue;
                        break;
                    }
                }

                if (hasFirst)
                {
                    firstKey = firstKeys.Current;
                }
            }
            else if (hasSecond)
            {
                if (hasFirst)
                {
                    firstKey = firstKeys.Current;
                }

                // A glyph index held by both is taken from the second, and the first's is passed.
                while (hasFirst && firstKey == secondKeys.Current)
                {
                    if (firstKeys.MoveNext())
                    {
                        firstKey = firstKeys.Current;
                    }
                    else
                    {
                        hasFirst = false;
                        firstKey = int.MaxValue;
                    }
                }

                // Glyphs from the second set are emitted until one reaches the first set's next
                // key; running out sets secondKey to int.MaxValue.
                while (secondKeys.Current < firstKey)
                {
                    EncodeEntry(second[secondKeys.Current], out data, out added);
                    AppendGlyph(second[secondKeys.Current], data);

                    if (!secondKeys.MoveNext())
                    {
                        hasSecond = false;
                        secondKey = int.MaxValue;
                        break;
                    }
                }

                if (hasSecond)
                {
                    secondKey = secondKeys.Current;
                }
            }
        }
    }

    void AppendAll(SortedDictionary<int, LayerItem> items)
    {
        // Encodes and appends every glyph of one set in key order; used when the other set is
        // empty.
        foreach (int key in items.Keys)
        {
            byte[] data;
            bool added;
            EncodeEntry(items[key], out data, out added);
            AppendGlyph(items[key], data);
        }
    }

    void AppendGlyph(LayerItem item, byte[] data)
    {
        var offsets = Font().Loca().Offsets();
        // The new glyph's end offset is the previous end plus its byte length, so 120 plus a
        // 36-byte body gives 156. Reset's initial 0 guarantees that a previous offset always
        // exists.
        uint last = offsets.Get(offsets.Count() - 1);
        offsets.Add((uint)((ulong)last + ((ulong)data.Length)));
        GlyphLocaTable header = Font().Hhea();
        header.SetMetricCount((ushort)(header.MetricCount() + 1));
        // Each appended glyph gets its own long hmtx record, with the advance cast to ushort and
        // the bearing to short, and the hhea metric count grows to match.
        Font().Hmtx().Records().Add(new HorizontalMetrics.LocaRecord((ushort)item.OffsetXValue(), (short)item.MinX()));
        GlyphCounter maxp = Font().Maxp();
        ushort count = maxp.GetCount();
        maxp.SetCount((ushort)(count + 1));
    }

    void Reset()
    {
        // Empties the encoded glyphs and key map along with loca, hmtx, hhea's metric count and
        // maxp's glyph count. Every touched table is marked modified, which also switches
        // ReadEntry and DataOffset to the rebuilt data.
        encodedGlyphs.Clear();
        glyphIndices.Clear();

        Font().Loca().SetModified(true);
        var offsets = Font().Loca().Offsets().Values();
        offsets.Clear();
        Font().Loca().Offsets().SetLength(0);
        // The first glyph starts at offset 0.
        Font().Loca().Offsets().Add(0u);
        Font().Hhea().SetModified(true);
        var header = Font().Hhea();
        header.SetMetricCount(0);
        Font().Hmtx().SetModified(true);
        Font().Hmtx().Records().Items().Clear();
        Font().Maxp().SetModified(true);
        var maxp = Font().Maxp();
        maxp.SetCount(0);
        Font().Head().SetModified(true);
        SetModified(true);
    }

    uint DataOffset()
    {
        // Unmodified glyph offsets are relative to this table inside the font file; the rebuilt
        // buffer starts at the first glyph, so no offset is added.
        if (!IsModified())
        {
            return GetOffset();
        }

        return 0;
    }

    internal override void Export(out byte[] data, out uint length, out uint checkSum)
    {
        // An untouched table is exported as it is in the source font.
        if (!IsModified())
        {
            base.Export(out data, out length, out checkSum);
            return;
        }

        using (MemoryStream stream = new MemoryStream())
        {
            using (var writer = new BigEndianWriter2(stream, true))
            {
                // Rebuilt glyph bodies are written back to back with no padding between them.
                foreach (var glyph in encodedGlyphs)
                {
                    writer.Write(glyph);
                }

                WriteBytes(writer, stream, out data, out length, out checkSum);
            }
        }
    }

    FontData BuildSource()
    {
        byte[] buffer;

        // Holds the encoded glyphs concatenated in encoding order, so that ReadEntry can decode a
        // modified table from memory.
        MemoryStream stream = new MemoryStream();
        try
        {
            using (BigEndianWriter2 writer = new BigEndianWriter2(stream, true))
            {
                foreach (byte[] glyph in encodedGlyphs)
                {
                    writer.Write(glyph);
                }
            }

            buffer = stream.GetBuffer();
        }
        finally
        {
            stream.Dispose();
        }

        return new ByteArrayFontSource(buffer);
    }

    private bool IsSameFace(FontFace first, FontFace second)
    {
        // Faces match only when all of these agree: family and style names, content length,
        // PostScript name and revision. Any missing face or info counts as different.
        if (first == null || second == null)
        {
            return false;
        }

        if (first.Info() == null || second.Info() == null)
        {
            return false;
        }

        if (!object.Equals(first.Info().GetName(), second.Info().GetName()))
        {
            return false;
        }

        if (!object.Equals(first.Info().GetStyleName(), second.Info().GetStyleName()))
        {
            return false;
        }

        // The content streams are opened only to compare lengths, and both are disposed before the
        // remaining checks run.
        using (Stream firstStream = first.Info().Content().OpenStream())
        using (Stream secondStream = second.Info().Content().OpenStream())
        {
            if (!firstStream.CanRead || !secondStream.CanRead || !firstStream.CanSeek || !secondStream.CanSeek)
            {
                return false;
            }

            if (firstStream.Length != secondStream.Length)
            {
                return false;
            }
        }

        // The PostScript names and revision numbers must also match before the two faces count as
        // the same.
        if (!object.Equals(first.File().GetPostScriptName(), second.File().GetPostScriptName()))
        {
            return false;
        }

        if (((FontFile3)first.File()).GetRevision() != ((FontFile3)second.File()).GetRevision())
        {
            return false;
        }

        return true;
    }
}
