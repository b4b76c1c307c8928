using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// The sector allocation table of a compound file: one word per 512-byte sector giving the next
/// sector of its chain. The sectors holding the table are listed in the header (the first 109)
/// and in a chain of extra list sectors after that.
/// </summary>
internal sealed class SectorTable : WordBuffer
{
    private const uint FreeSector = uint.MaxValue;
    internal const uint EndOfChain = 4294967294u;
    private const uint TableSector = 4294967293u;
    private const uint ListSector = 4294967292u;
    private const int HeaderListOffset = 76;
    private const int HeaderListCount = 109;
    private const int WordsPerSector = 128;

    private readonly Stream stream;
    private readonly FontHeader header;

    public SectorTable(Stream stream, FontHeader header)
    {
        this.stream = stream;
        this.header = header;
    }

    /// <summary>
    /// Collects the table's sectors from the header list and the extra list chain, then reads
    /// each of them in order.
    /// </summary>
    public void Read()
    {
        BinaryReader reader = new BinaryReader(stream);
        List<uint> tableSectors = new List<uint>();
        stream.Position = HeaderListOffset;
        for (int i = 0; i < HeaderListCount; i++)
        {
            uint sector = reader.ReadUInt32();
            if (tableSectors.Count < header.Descent && sector < ListSector)
                tableSectors.Add(sector);
        }
        uint listSector = header.Marker;
        for (int i = 0; i < header.Length && listSector < ListSector; i++)
        {
            stream.Position = SectorMath.SectorToOffset(listSector, true);
            for (int j = 0; j < WordsPerSector - 1; j++)
            {
                uint sector = reader.ReadUInt32();
                if (tableSectors.Count < header.Descent && sector < ListSector)
                    tableSectors.Add(sector);
            }
            listSector = reader.ReadUInt32();
        }
        foreach (uint sector in tableSectors)
        {
            stream.Position = SectorMath.SectorToOffset(sector, true);
            ReadWords(stream, WordsPerSector);
        }
    }

    /// <summary>
    /// Appends the table and its extra list sectors after the data sectors written so far, fills
    /// the header's list, and records in the header where they are.
    /// </summary>
    public void Write()
    {
        int dataSectors = GetWordCount();
        int tableCount = 0;
        int listCount = 0;
        // Each table sector covers 128 sectors, including the table and list sectors themselves.
        while (tableCount * WordsPerSector < dataSectors + tableCount + listCount)
        {
            tableCount++;
            listCount = tableCount <= HeaderListCount ? 0 : (tableCount - HeaderListCount + WordsPerSector - 2) / (WordsPerSector - 1);
        }
        uint firstTable = (uint)dataSectors;
        uint firstList = firstTable + (uint)tableCount;
        for (int i = 0; i < tableCount; i++)
            AddWord(TableSector);
        for (int i = 0; i < listCount; i++)
            AddWord(ListSector);
        while (GetWordCount() < tableCount * WordsPerSector)
            AddWord(FreeSector);

        BinaryWriter writer = new BinaryWriter(stream);
        stream.Position = SectorMath.SectorToOffset(firstTable, true);
        for (uint i = 0; i < (uint)GetWordCount(); i++)
            writer.Write(this[i]);
        int listed = HeaderListCount;
        for (int i = 0; i < listCount; i++)
        {
            for (int j = 0; j < WordsPerSector - 1; j++, listed++)
                writer.Write(listed < tableCount ? firstTable + (uint)listed : FreeSector);
            writer.Write(i < listCount - 1 ? firstList + (uint)i + 1u : EndOfChain);
        }
        long end = stream.Position;

        stream.Position = HeaderListOffset;
        for (int i = 0; i < HeaderListCount; i++)
            writer.Write(i < tableCount ? firstTable + (uint)i : FreeSector);
        writer.Flush();
        stream.Position = end;

        header.Descent = tableCount;
        header.Marker = listCount > 0 ? firstList : EndOfChain;
        header.Length = listCount;
    }
}
