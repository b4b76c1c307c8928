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
		puo();
		return values;
	}

	internal override void WriteState(BinaryInput stream)
	{
		base.WriteState(stream);
	}

	internal override void ReadState(BinaryInput stream)
	{
		base.ReadState(stream);
		stream.crv(dxs());
		rawBytes = stream.crv((int)dxt());
		BinaryInput stream2 = new BinaryInput(new ByteBuffer(rawBytes));
		try
		{
			// Sized to whole 16-bit pairs, so an odd trailing byte gets no slot: 7 bytes give 3
			// values.
			values = new short[rawBytes.Length / 2];
			int num = 0;
			while (stream2.crv() <= rawBytes.Length - 2)
			{
				values[num++] = stream2.pkz();
			}
		}
		finally
		{
			((System.IDisposable)stream2)?.Dispose();
		}
	}

	internal short GetShort(int g)
	{
		// An index at or past the end reads as 0 instead of throwing.
		if (g < GetValues().Length)
		{
			return GetValues()[g];
		}
		return 0;
	}

	internal void SetShort(int g, short v)
	{
		// A write at or past the end is dropped silently.
		if (g < GetValues().Length)
		{
			GetValues()[g] = v;
		}
	}

	internal override void Export(out byte[] data, out uint offset, out uint size)
	{
		if (pum())
		{
			using System.IO.MemoryStream stream = new System.IO.MemoryStream();
			using (BigEndianWriter3 oleStorage = new BigEndianWriter3(stream, true))
			{
				// rawBytes stays null unless ReadState ran.
				if (rawBytes != null)
				{
					oleStorage.eos(rawBytes);
				}
				dxr(oleStorage, stream, out data, out offset, out size);
			}
		}
		else
		{
			base.Export(out data, out offset, out size);
		}
	}
}
