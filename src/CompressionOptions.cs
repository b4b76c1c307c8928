/*
 * Holds optional compression parameters and derives a format from which of them were set. That
 * format is used both to wrap a stream in ZlibStream and to write the settings through a
 * ContentWriter. Each setter ignores its default value, so only a non-default value counts as set
 * and gets written. Wrap and WriteOptions both recompute the format first.
 */
using System.IO;

internal sealed class CompressionOptions : FilterDescriptor
{
	private CompressionFormat format = CompressionFormat.Unknown;
	private int windowBits = 1;
	private bool windowBitsSet = false;
	private int memoryLevel = 1;
	private bool memoryLevelSet = false;
	private int chunkBits = 8;
	private bool chunkBitsSet = false;
	private bool raw = false;
	private bool rawSet = false;

	public CompressionOptions() : base()
	{
	}

	internal override Stream Wrap(Stream stream)
	{
		this.UpdateFormat();
		if (this.format != CompressionFormat.None)
		{
			return new ZlibStream(stream, this.format, this.windowBits, this.memoryLevel, this.chunkBits);
		}
		return new ZlibStream(stream);
	}

	internal override void WriteOptions(ContentWriter writer)
	{
		this.UpdateFormat();
		writer.WriteEntry(StringTable.Lookup(-823312285), StringTable.Lookup(-823312198));
		if (this.format != CompressionFormat.None)
		{
			writer.WriteToken(StringTable.Lookup(-823312219));
			writer.BeginDictionary();
			writer.WriteIntEntry(StringTable.Lookup(-823312042), (int)this.format);
			// The format value is always written, but the other parameters are written only when
			// they were changed from their defaults.
			if (this.windowBitsSet)
			{
				writer.WriteIntEntry(StringTable.Lookup(-823312063), this.windowBits);
			}
			if (this.memoryLevelSet)
			{
				writer.WriteIntEntry(StringTable.Lookup(-823312164), this.memoryLevel);
			}
			if (this.chunkBitsSet)
			{
				writer.WriteIntEntry(StringTable.Lookup(-823312009), this.chunkBits);
			}
			writer.EndDictionary();
		}
	}

	private void UpdateFormat()
	{
		// If nothing was set, the format stays Unknown. Unknown is not None, so Wrap still uses
		// the full ZlibStream constructor.
		if (this.rawSet || this.windowBitsSet || this.chunkBitsSet || this.memoryLevelSet)
		{
			if (this.raw)
			{
				// Window bits below 3 give None in both branches. SetRaw(true) alone leaves
				// windowBits at 1 and gives None, while SetWindowBits(4) without raw gives
				// JpegRjpg.
				if (this.windowBits >= 3)
				{
					this.format = CompressionFormat.Png;
				}
				else
				{
					this.format = CompressionFormat.None;
				}
			}
			else if (this.windowBits >= 3)
			{
				this.format = CompressionFormat.JpegRjpg;
			}
			else
			{
				this.format = CompressionFormat.None;
			}
		}
	}

	internal int GetWindowBits()
	{
		return this.windowBits;
	}

	internal void SetWindowBits(int value)
	{
		if (value != 1)
		{
			this.windowBits = value;
			this.windowBitsSet = true;
		}
	}

	internal int GetMemoryLevel()
	{
		return this.memoryLevel;
	}

	internal void SetMemoryLevel(int value)
	{
		if (value != 1)
		{
			this.memoryLevel = value;
			this.memoryLevelSet = true;
		}
	}

	internal int GetChunkBits()
	{
		return this.chunkBits;
	}

	internal void SetChunkBits(int value)
	{
		if (value != 8)
		{
			this.chunkBits = value;
			this.chunkBitsSet = true;
		}
	}

	public void SetRaw(bool value)
	{
		this.raw = value;
		this.rawSet = true;
	}
}
