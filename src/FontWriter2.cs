/*
 * Builds a header-and-data block for a font. The table is encoded with the encoder, or with
 * Compressor when compression is on, and four byte-swapped name strings are fetched. Fields from
 * the os2 and head tables are then written in sequence through a BigEndianWriter, and each write
 * returns its byte count to advance the offset. Every field is also copied into the TableRecord
 * handed back through the out parameter, and the font bytes come last.
 */
using System;
using System.IO;
using System.Drawing.Drawing2D;

internal sealed class FontWriter2
{
	private bool compress;

	private FontTableEncoder encoder = FontTableEncoder.Create();

	public FontWriter2()
	{
		this.compress = false;
	}

	public FontWriter2(bool compress)
	{
		this.compress = compress;
	}

	/// <summary>
	/// reservedValue and paddingValue are the zeros written into the reserved and padding slots.
	/// </summary>
	private static long reservedValue = 0L;

	private static short paddingValue = 0;

	/// <summary>
	/// version is above 131073, so BuildTable writes the extended trailer and ComputeSize counts
	/// 120 fixed bytes.
	/// </summary>
	private static long version = 131074L;

	private static short magicNumber = 20556;

	private static long defaultFlags = 0L;

	/// <summary>
	/// compressedFlag is ORed into the flags only when compress is set.
	/// </summary>
	private static long compressedFlag = 4L;

	private static byte charset = 1;

	private static long signature = 1346851650L;

	public BigEndianWriter BuildTable(CharMapTable table, out TableRecord record)
	{
		record = new TableRecord();
		// AutoFlush pushes every write into the MemoryStream, so ToArray sees the whole encoded
		// table.
		StreamWriter writer = new StreamWriter(new MemoryStream());
		writer.AutoFlush = true;
		this.encoder.WriteTo(table, writer);
		byte[] fontData = ((MemoryStream) writer.BaseStream).ToArray();
		NameTableLookup names = (NameTableLookup) table.FindGlyph(CodePointIds.Name);
		// Names are fetched by fixed ids and byte-swapped. A missing name becomes an empty array
		// and still gets a zero length prefix.
		byte[] familyName = SwapBytes(names.GetName(3, 1, 1033, 1));
		byte[] styleName = SwapBytes(names.GetName(3, 1, 1033, 2));
		byte[] versionName = SwapBytes(names.GetName(3, 1, 1033, 5));
		byte[] fullName = SwapBytes(names.GetName(3, 1, 1033, 4));
		long flags = defaultFlags;
		if (this.compress)
		{
			flags |= compressedFlag;
			Compressor compressor = new Compressor();
			// The Compressor output replaces the encoded bytes, and the size and record use
			// whichever bytes are kept.
			fontData = compressor.Compress(table);
		}
		long size = ComputeSize(familyName.Length, styleName.Length, versionName.Length, fullName.Length, fontData.Length);
		// The writer is allocated once at the computed size, so every later write has to fit
		// inside it.
		BigEndianWriter output = CreateWriter((int) size);
		FontTableReader os2 = (FontTableReader) table.FindGlyph(CodePointIds.Os2);
		int offset = 0;
		offset += output.WriteUInt32(offset, size);
		record.EotSize = (uint) size;
		offset += output.WriteUInt32(offset, fontData.Length);
		record.FontDataSize = (uint) fontData.Length;
		offset += output.WriteUInt32(offset, version);
		record.Version = (uint) version;
		offset += output.WriteUInt32(offset, flags);
		record.Flags = (uint) flags;
		offset += WritePanose(offset, os2, output);
		record.Panose = os2.GetPanose();
		offset += output.WriteByte(offset, charset);
		record.Charset = charset;
		// Only the lowest style bit is kept, as the italic byte.
		offset += output.WriteByte(offset, (byte) (os2.GetStyleFlags() & 1));
		record.Italic = (byte) (os2.GetStyleFlags() & 1);
		offset += output.WriteUInt32(offset, (long) os2.GetWeightClass());
		record.Weight = (uint) os2.GetWeightClass();
		offset += output.WriteUInt16(offset, (int) ((short) os2.GetFsType()));
		record.FsType = (ushort) os2.GetFsType();
		// magicNumber is written to the output but not copied into the record.
		offset += output.WriteUInt16(offset, (int) magicNumber);
		offset += WriteUnicodeRanges(offset, os2, output);
		record.UnicodeRange = new uint[]
		{
			(uint) os2.GetUnicodeRange1(),
			(uint) os2.GetUnicodeRange2(),
			(uint) os2.GetUnicodeRange3(),
			(uint) os2.GetUnicodeRange4()
		};
		offset += WriteCodePageRanges(offset, os2, output);
		record.CodePageRange = new uint[]
		{
			(uint) os2.GetCodePageRange1(),
			(uint) os2.GetCodePageRange2()
		};
		HeadTable head = (HeadTable) table.FindGlyph(CodePointIds.Head);
		offset += output.WriteUInt32(offset, head.GetChecksumAdjustment());
		record.CheckSumAdjustment = (uint) head.GetChecksumAdjustment();
		offset += WriteReserved(offset, output);
		offset += WritePadding(offset, output);
		record.Padding1 = (ushort) paddingValue;
		offset += WriteName(offset, familyName, output);
		record.FamilyNameSize = (ushort) familyName.Length;
		record.FamilyName = familyName;
		offset += WritePadding(offset, output);
		record.Padding2 = (ushort) paddingValue;
		offset += WriteName(offset, styleName, output);
		record.StyleNameSize = (ushort) styleName.Length;
		record.StyleName = styleName;
		offset += WritePadding(offset, output);
		record.Padding3 = (ushort) paddingValue;
		offset += WriteName(offset, versionName, output);
		record.VersionNameSize = (ushort) versionName.Length;
		record.VersionName = versionName;
		offset += WritePadding(offset, output);
		record.Padding4 = (ushort) paddingValue;
		offset += WriteName(offset, fullName, output);
		record.FullNameSize = (ushort) fullName.Length;
		record.FullName = fullName;
		offset += WritePadding(offset, output);
		record.Padding5 = (ushort) paddingValue;
		offset += WritePadding(offset, output);
		record.Padding6 = (ushort) paddingValue;
		// The trailer adds six fields, 4+4+2+2+4+4 = 20 bytes, which is the gap between
		// ComputeSize's 120 and 100.
		if (version > 131073L)
		{
			offset += output.WriteUInt32(offset, signature);
			offset += output.WriteUInt32(offset, 0L);
			offset += WritePadding(offset, output);
			offset += WritePadding(offset, output);
			offset += output.WriteUInt32(offset, 0L);
			offset += output.WriteUInt32(offset, 0L);
		}
		// At this point offset equals the header length, so the font data starts right after the
		// header.
		output.WriteBytes(offset, fontData, 0, fontData.Length);
		return output;
	}

	private static long ComputeSize(int familyNameLength, int styleNameLength, int versionNameLength, int fullNameLength, int fontDataLength)
	{
		// The 100 or 120 is the fixed part of the header. The four names and the font data add
		// their byte lengths.
		return (long) (version > 131073L ? 120 : 100) + (long) familyNameLength + (long) styleNameLength + (long) versionNameLength + (long) fullNameLength + (long) fontDataLength;
	}

	private static int WritePanose(int offset, FontTableReader os2, BigEndianWriter output)
	{
		byte[] panose = os2.GetPanose();
		return output.WriteBytes(offset, panose, 0, panose.Length);
	}

	/// <summary>
	/// Writes four zero 32-bit words, 16 bytes in all.
	/// </summary>
	private static int WriteReserved(int offset, BigEndianWriter output)
	{
		int position = offset;
		for (int index = 0; index < 4; index++)
		{
			position += output.WriteUInt32(position, reservedValue);
		}
		return position - offset;
	}

	private static int WriteUnicodeRanges(int offset, FontTableReader os2, BigEndianWriter output)
	{
		int position = offset;
		position += output.WriteUInt32(position, os2.GetUnicodeRange1());
		position += output.WriteUInt32(position, os2.GetUnicodeRange2());
		position += output.WriteUInt32(position, os2.GetUnicodeRange3());
		position += output.WriteUInt32(position, os2.GetUnicodeRange4());
		return position - offset;
	}

	private static int WriteCodePageRanges(int offset, FontTableReader os2, BigEndianWriter output)
	{
		int position = offset;
		position += output.WriteUInt32(position, os2.GetCodePageRange1());
		position += output.WriteUInt32(position, os2.GetCodePageRange2());
		return position - offset;
	}

	private static int WritePadding(int offset, BigEndianWriter output)
	{
		return output.WriteUInt16(offset, (int) paddingValue);
	}

	private static int WriteName(int offset, byte[] name, BigEndianWriter output)
	{
		int position = offset;
		// Each name is prefixed by its byte length as a 16-bit value.
		position += output.WriteUInt16(position, (int) ((short) name.Length));
		position += output.WriteBytes(position, name, 0, name.Length);
		return position - offset;
	}

	/// <summary>
	/// Swaps each pair of bytes in place and returns the same array, so {0x00, 0x41} becomes {0x41,
	/// 0x00}. A null input gives an empty array.
	/// </summary>
	private static byte[] SwapBytes(byte[] data)
	{
		if (data == null)
		{
			return new byte[0];
		}
		for (int index = 0; index < data.Length; index += 2)
		{
			byte first = data[index];
			data[index] = data[index + 1];
			data[index + 1] = first;
		}
		return data;
	}

	private static BigEndianWriter CreateWriter(int size)
	{
		return BigEndianWriter.Allocate(size);
	}
}
