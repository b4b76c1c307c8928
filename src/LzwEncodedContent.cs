/*
 * Wraps the raw bytes of a width-by-height image as a content stream. WriteTo appends the bytes to
 * the stream body before the base class writes it, and WriteParameters adds the dictionary
 * entries, including the two dimensions and an integer entry of 8. When the text-compression
 * setting is unset or Lzw, the stream uses a filter with fixed options; any other setting falls
 * back to the base filter.
 */
using System.Collections.Generic;
using System.Drawing;

internal sealed class LzwEncodedContent : ContentStreamBuilder
{
	private readonly byte[] data;
	private readonly int width;
	private readonly int height;

	internal LzwEncodedContent(DocumentContext3 context, byte[] data, int width, int height) : base(context)
	{
		this.data = data;
		this.width = width;
		this.height = height;
	}

	public override void WriteTo(ContentWriter writer)
	{
		Write(data, 0, data.Length);
		base.WriteTo(writer);
	}

	internal override void WriteParameters(ContentWriter writer)
	{
		writer.WriteEntry(StringTable.Lookup(-823297371), StringTable.Lookup(-823310806));
		writer.WriteEntry(StringTable.Lookup(-823297955), StringTable.Lookup(-823311304));
		writer.WriteIntEntry(StringTable.Lookup(-823311313), width);
		writer.WriteIntEntry(StringTable.Lookup(-823311326), height);
		writer.WriteEntry(StringTable.Lookup(-823311164), StringTable.Lookup(-823308176));
		writer.WriteIntEntry(StringTable.Lookup(-823312009), 8);
	}

	internal override FilterDescriptor CreateFilter()
	{
		Aspose.Rendering.Pdf.PdfTextCompressionCore compression = SettingsProvider.GetSaveOptions().GetTextCompression();
		// The default enum value counts as unset, so it selects the same options as Lzw.
		if (compression == default(Aspose.Rendering.Pdf.PdfTextCompressionCore) || compression == Aspose.Rendering.Pdf.PdfTextCompressionCore.Lzw)
		{
			CompressionOptions options = new CompressionOptions();
			options.SetChunkBits(8);
			// The image width goes into the memory-level option, so these options are built anew
			// for each image.
			options.SetMemoryLevel(width);
			options.SetWindowBits(1);
			options.SetRaw(true);
			return options;
		}
		return base.CreateFilter();
	}
}
