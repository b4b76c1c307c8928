/// <summary>
/// Reads a byte region of a font file at the table's offset and length, decodes it into an array of
/// signed 16-bit values, and lets callers read or overwrite entries by index. Indexed access goes
/// through GetValues, which calls EnsureLoaded before returning the array that ReadBody fills. On
/// export, a modified table writes its raw bytes through a big-endian writer before WriteBytes
/// produces the data, length and checksum, while an unmodified one uses the base export.
/// </summary>
internal sealed class ShortTableChunk : GlyphTableBase
{
	internal byte[] rawBytes;

	private short[] values;

	internal ShortTableChunk(FontFileInfo pdeMarkupExtensionNode, FontFile2 result)
		: base(pdeMarkupExtensionNode, result)
	{
	}

	internal ShortTableChunk(FontFace storage, uint offset, uint size, uint size2)
		: base(storage, offset, size, size2)
	{
	}

	private short[] GetValues()
	{
		EnsureLoaded();
		return values;
	}

	internal override void ReadHeader(BinaryInput stream)
	{
		base.ReadHeader(stream);
	}

	internal override void ReadBody(BinaryInput stream)
	{
		base.ReadBody(stream);
		stream.Seek(GetOffset());
		rawBytes = stream.ReadBytes((int)GetLength());
		BinaryInput stream2 = new BinaryInput(new ByteArrayFontSource(rawBytes));
		try
		{
			// An odd byte count drops the trailing byte: 7 bytes give 3 values, and the loop stops
			// once the position reaches 6, since 6 > 7 - 2.
			values = new short[rawBytes.Length / 2];
			int num = 0;
			while (stream2.GetPosition() <= rawBytes.Length - 2)
			{
				values[num++] = stream2.ReadInt16();
			}
		}
		finally
		{
			((System.IDisposable)stream2)?.Dispose();
		}
	}

	internal short GetShort(int g)
	{
		// An index at or past the end reads as 0 rather than throwing.
		if (g < GetValues().Length)
		{
			return GetValues()[g];
		}
		return 0;
	}

	internal void SetShort(int g, short v)
	{
		// Writes at or past the end are ignored, so the array never grows.
		if (g < GetValues().Length)
		{
			GetValues()[g] = v;
		}
	}

	internal override void Export(out byte[] data, out uint length, out uint checksum)
	{
		if (IsModified())
		{
			using System.IO.MemoryStream stream = new System.IO.MemoryStream();
			using (BigEndianWriter2 oleStorage = new BigEndianWriter2(stream, true))
			{
				// rawBytes stays null unless ReadBody ran.
				if (rawBytes != null)
				{
					oleStorage.WriteBytes(rawBytes);
				}
				WriteBytes(oleStorage, stream, out data, out length, out checksum);
			}
		}
		else
		{
			base.Export(out data, out length, out checksum);
		}
	}
}
