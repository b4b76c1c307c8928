using System.Collections.Generic;
using System.Drawing;

internal sealed class SequenceMatcher : MatchingPatternBase
{
	private PatternSource pattern;

	internal SequenceMatcher(PatternSource pattern, LayoutOptions options, LayoutState state, IFinderFactory factory) : base(options, state, factory)
	{
		this.pattern = pattern;
	}

	/// <summary>
	/// Matches only if the hwx list matches at index, the hwy list matches at index - 1, and the
	/// hwz list matches right after the hwx items. For index 5 with 3 hwx items, hwz is checked
	/// from 8. Any failed check returns false before MatchSequence runs.
	/// </summary>
	public override bool TryFind(GlyphRun run, ref int index)
	{
		// An empty hwx list never matches.
		if (pattern.hwx().Count == 0)
			return false;
		if (!MatchCondition(run, index, new ItemListPredicate(pattern.hwx()), true))
			return false;
		if (!MatchCondition(run, index - 1, new ItemListPredicate(pattern.hwy()), false))
			return false;
		if (!MatchCondition(run, index + pattern.hwx().Count, new ItemListPredicate(pattern.hwz()), true))
			return false;

		return this.MatchSequence(run, ref index, pattern.hwx().Count, pattern.qvy());
	}

	/// <summary>
	/// Holds the pattern's list by reference, so later changes to that list are seen here.
	/// </summary>
	private sealed class ItemListPredicate : MatchingPatternBase.IMatchCondition
	{
		private List<CmapTable2> items;

		public ItemListPredicate(List<CmapTable2> items)
		{
			this.items = items;
		}
	}
}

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
		// The whole buffer is queued before the base class writes the stream.
		cah(data, 0, data.Length);
		base.WriteTo(writer);
	}

	internal override void WriteParameters(ContentWriter writer)
	{
		writer.nmz(StringTable.Lookup(-823297371), StringTable.Lookup(-823310806));
		writer.nmz(StringTable.Lookup(-823297955), StringTable.Lookup(-823311304));
		writer.nmx(StringTable.Lookup(-823311313), width);
		writer.nmx(StringTable.Lookup(-823311326), height);
		writer.nmz(StringTable.Lookup(-823311164), StringTable.Lookup(-823308176));
		writer.nmx(StringTable.Lookup(-823312009), 8);
	}

	internal override FilterDescriptor CreateFilter()
	{
		Aspose.Rendering.Pdf.PdfTextCompressionCore compression = SettingsProvider.rev().rij();
		// Both an unset setting and Lzw select these options; any other setting falls back to the
		// base filter.
		if (compression == default(Aspose.Rendering.Pdf.PdfTextCompressionCore) || compression == Aspose.Rendering.Pdf.PdfTextCompressionCore.Lzw)
		{
			CompressionOptions options = new CompressionOptions();
			options.SetChunkBits(8);
			options.SetMemoryLevel(width);
			options.SetWindowBits(1);
			options.SetRaw(true);
			return options;
		}
		return base.CreateFilter();
	}
}

internal sealed class KeyNames
{
	internal KeyNames()
	{
	}

	public static string GetFirstKey()
	{
		return StringTable.Lookup(-823275727);
	}

	public static string GetSecondKey()
	{
		return StringTable.Lookup(-823275733);
	}

	public static string GetThirdKey()
	{
		return StringTable.Lookup(-823275555);
	}

	public static string GetFourthKey()
	{
		return StringTable.Lookup(-823275561);
	}

	public static string GetFifthKey()
	{
		return StringTable.Lookup(-823275575);
	}
}
