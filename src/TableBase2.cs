using System;
using System.Linq;

/// <summary>
/// Abstract glyph table whose body begins with a header holding a float scale and three 16-bit
/// fields, followed by two sub-records that are located relative to the table's own offset.
/// </summary>
internal abstract class TableBase2 : GlyphTableBase, IActivatable
{
    /// <summary>
    /// Scale value read from the table header
    /// </summary>
    protected float scale;

    /// <summary>
    /// First sub-table referenced by the header
    /// </summary>
    protected TableSection2 firstTable;

    /// <summary>
    /// Second sub-table referenced by the header
    /// </summary>
    protected RecordTable secondTable;

    /// <summary>
    /// True once the table has been read
    /// </summary>
    protected bool isLoaded;

    /// <summary>
    /// Receives the third 16-bit header field and is called only after both sub-tables have been
    /// assigned.
    /// </summary>
    internal abstract void ReadEntries(UInt16 tag, BinaryInput binaryInput);

    internal TableBase2(FontFileInfo fileInfo, FontFile2 fontFile) : base(fileInfo, fontFile)
    { 
    }

    internal TableBase2(FontFace fontFace, UInt32 pageNumber, UInt32 segmentOffset, UInt32 contentSize) : base(fontFace, pageNumber, segmentOffset, contentSize)
    { 
    }
    
    public float GetScale()
    { 
        return scale; 
    }

    public TableSection2 GetFirstTable() 
    { 
        return firstTable; 
    }

    public RecordTable GetSecondTable()
    { return secondTable; }
    
    /// <summary>
    /// Stays false when any of the three caught exceptions interrupts ReadBody.
    /// </summary>
    public bool IsActive() 
    {
        return isLoaded; 
    }
    
    internal override void ReadBody(BinaryInput binaryInput)
    {
        // The header is read from the table's own start.
        binaryInput.Seek((long)GetOffset());
        try
        {
            scale = binaryInput.ReadSingle();
            // Both offsets are relative to the table start, so an offset of 8 on a table at 100
            // places that sub-table at 108.
            UInt16 firstTableOffset = binaryInput.ReadUInt16();
            UInt16 secondTableOffset = binaryInput.ReadUInt16();
            UInt16 tag = binaryInput.ReadUInt16();

            firstTable = BinaryRecord.ReadRecord<TableSection2>(new TableSection2(GetOffset() + firstTableOffset), binaryInput);
            secondTable = BinaryRecord.ReadRecord<RecordTable>(new RecordTable(GetOffset() + secondTableOffset), binaryInput);

            ReadEntries(tag, binaryInput);

            base.ReadBody(binaryInput);

            // Set last, so a caught failure leaves the table inactive, although fields assigned
            // before the failure keep their values.
            isLoaded = true;
        }
        catch (InvalidContentException)
        {
        }
        catch (CorruptDataException)
        {
        }
        catch (InvalidTableException)
        {
        }
    }
}
