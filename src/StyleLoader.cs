/*
 * Builds a font object from a set of source files. FindEntries sorts the files by extension, Load
 * then creates a FontSource when a program file exists or a LegacyMapStyle when only map files
 * exist, and ReadEntries loads each file into the shared workBuffer and hands it to a parser. The
 * parsers call back through Dispatch, which routes each parsed node to ApplyLayer, ApplyStyles or
 * ApplyMetrics, and these write into the document field. So document must be created before
 * ReadEntries runs, and the layer pass must run before the styles pass, because it supplies the
 * header length that sizes the buffer.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

/// <summary>
/// Loads a font program and its metrics file.
/// </summary>
internal sealed class StyleLoader : StyleLoaderBase, IStyleVisitor
{
	/// <summary>
	/// These four entries are set by FindEntries and read by Load and ReadEntries to choose the
	/// document type and the files to parse.
	/// </summary>
	private FileEntry primaryStream;
	private FileEntry alternateStream;
	private FileEntry mapStream;
	private FileEntry preferredMapStream;
	/// <summary>
	/// The font being built; every Dispatch handler writes into it.
	/// </summary>
	private FontSource document;
	/// <summary>
	/// Shared by both parse passes. Its flag records whether the alternate program entry is the one
	/// to read, and its size is reset from the header length and from a skip length during parsing.
	/// </summary>
	private DataBlock workBuffer;

	public StyleLoader() : base()
	{
		workBuffer = new DataBlock();
	}

	/// <summary>
	/// Its named groups supply the width, name and bounds of each glyph line in ApplyMetrics.
	/// </summary>
	private static Regex metricsRegex = new Regex(StringTable.Lookup(-823272360),
		RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.IgnorePatternWhitespace);

	/// <summary>
	/// Its three named groups supply the two glyph names and the amount of each kerning line in
	/// ApplyMetrics.
	/// </summary>
	private static Regex kerningRegex = new Regex(StringTable.Lookup(-823272414),
		RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.IgnorePatternWhitespace);

	/// <summary>
	/// Loads the font from its source files.
	/// </summary>
	public override FontFile3 Load(FontFile4 source)
	{
		try
		{
			// Program entries take precedence: when a program file and a map file are both
			// present, a FontSource is created.
			FindEntries(source);

			// determine font type, create document
			if ((alternateStream != null) || (primaryStream != null))
			{
				document = new FontSource(source);
			}
			else if ((preferredMapStream != null) || (mapStream != null))
			{
				document = new LegacyMapStyle(source);
			}

			// ReadEntries needs document to be assigned, because the visitor callbacks write into
			// it.
			ReadEntries();
			return document;
		}
		catch (FontLoadException)
		{
			// A FontLoadException passes through unchanged, while any other failure, including a
			// cast or parse error inside the handlers, is wrapped with the original kept as its
			// inner exception.
			throw;
		}
		catch (Exception e)
		{
			throw new StyleLoadException(StringTable.Lookup(-823271079), e);
		}
	}

	//--------------------------------------------------------------------------
	private void FindEntries(FontFile4 source)
	{
		// Throws before any field is touched when no source is given.
		if (source == null)
			throw new ArgumentRequiredException(StringTable.Lookup(-823275643));

		FileEntry[] entries = source.GetSources();
		// A single entry with no extension is taken as the primary program without checking
		// labels.
		if ((entries.Length == 1) && (entries[0].Extension() == null))
		{
			primaryStream = entries[0];
			workBuffer.SetFlagged(false);
			return;
		}

		// The loop runs from last to first, so when several entries share a label, the lowest
		// index is assigned last and wins. The flag follows whichever program label was seen last:
		// for entries [second-label, first-label], index 1 sets it false, then index 0 sets it
		// true, and the alternate entry is read.
		for (int i = (entries.Length - 1); i >= 0; i--)
		{
			// This is a separate if, not part of the else-if chain below, so the same entry is
			// also tested against the other labels.
			if (entries[i].Extension() == LocaleStrings.GetLabelFirst())
			{
				primaryStream = entries[i];
				workBuffer.SetFlagged(false);
			}

			if (entries[i].Extension() == LocaleStrings.GetLabelSecond())
			{
				alternateStream = entries[i];
				workBuffer.SetFlagged(true);
			}
			else if (entries[i].Extension() == LocaleStrings.GetLabelThird())
			{
				mapStream = entries[i];
			}
			else if (entries[i].Extension() == LocaleStrings.GetLabelFourth())
			{
				preferredMapStream = entries[i];
			}
		}
	}

	//--------------------------------------------------------------------------
	private void ReadEntries()
	{
		FontData source;

		// A program file is parsed only for a FontSource; a LegacyMapStyle skips straight to the
		// map file.
		if (document != null && !(document is LegacyMapStyle))
		{
			source = workBuffer.GetFlagged() ? alternateStream.Source() : primaryStream.Source();
			Stream stream = source.OpenStream();
			try
			{
				// Rewinds the stream and reads its whole length into one array.
				stream.Position = 0L;
				byte[] data = new byte[(int)stream.Length];
				stream.Read(data, 0, (int)stream.Length);
				workBuffer.SetData(data);

				// The layer pass comes first; through ApplyLayer it stores the header length that
				// the next step uses.
				LayerNode layer = new LayerNode(workBuffer);
				layer.SetVisitor(this);
				try
				{
					layer.Parse();
				}
				finally
				{
					// Detaching in finally releases the visitor even when Parse throws.
					layer.SetVisitor(null);
				}

				// Limits the buffer to the header length recorded by ApplyLayer before the style
				// entries are read.
				workBuffer.SetSize(document.GetInfo().GetHeaderLength());

				StyleCollection styles = new StyleCollection(workBuffer);
				styles.SetVisitor(this);
				try
				{
					int read;
					styles.ReadChecked(0, out read);
				}
				finally
				{
					styles.SetVisitor(null);
				}
			}
			finally
			{
				// The stream is closed only when its source asks for it.
				if (source != null && source.ShouldClose())
					stream.Close();
			}
		}

		// A preferred map entry is used over an ordinary one. This pass runs for both document
		// types.
		source = preferredMapStream != null ? preferredMapStream.Source() : mapStream != null ? mapStream.Source() : null;
		if (source != null)
		{
			Stream mapData = source.OpenStream();
			try
			{
				mapData.Position = 0L;
				byte[] data = new byte[(int)mapData.Length];
				mapData.Read(data, 0, (int)mapData.Length);
				// Replaces the program bytes in the shared buffer with the map file's bytes.
				workBuffer.SetData(data);

				FormFieldAnnotation metrics = new FormFieldAnnotation(workBuffer);
				metrics.SetVisitor(this);
				try
				{
					metrics.ProcessFirstBlock();
				}
				finally
				{
					metrics.SetVisitor(null);
				}
			}
			finally
			{
				if (source.ShouldClose())
					mapData.Close();
			}
		}

		// When the font's PostScript name equals one fixed name, its code table is set to the
		// symbol table after every file has been applied.
		if (document.GetPostScriptName() == StringTable.Lookup(-823263695))
		{
			MapperOf(document).CodeTable(SymbolTable.GetInstance());
		}
	}

	#region IStyleVisitor Members

	/// <summary>
	/// Routes each parsed node by its runtime type; nodes of any other type are ignored.
	/// </summary>
	public void Dispatch(object item)
	{
		if (item is FormFieldAnnotation)
		{
			ApplyMetrics(item);
			return;
		}
		if (item is StyleCollection)
		{
			ApplyStyles(item);
			return;
		}
		if (item is LayerNode)
		{
			ApplyLayer(item);
		}
	}

	#endregion

	private static SymbolStyle StyleOf(FontFile3 font)
	{
		// The cast through object throws InvalidCastException when the metrics are not a
		// SymbolStyle; inside Load that becomes a StyleLoadException.
		return (SymbolStyle)(object)font.GetMetrics();
	}

	private static GlyphMapper MapperOf(FontFile3 font)
	{
		return (GlyphMapper)(object)font.GetCharMap();
	}

	// apply metrics file entries
	//--------------------------------------------------------------------------
	private void ApplyMetrics(object item)
	{
		// Each key is compared against fixed keys in turn; keys that match none are ignored.
		foreach (PdfDictionary entry in ((FormFieldAnnotation)item).GetPageAnnotations().GetEntries())
		{
			string key = entry.GetKey();

			if (key == StringTable.Lookup(-823272290))
			{
				// The encoding key is honoured only for LegacyMapStyle documents.
				if (!(document is LegacyMapStyle))
					continue;

				string value = (string)entry.GetValue();
				if (value == StringTable.Lookup(-823272075))
				{
					MapperOf(document).CharMap().LoadDefaults();
				}
				else if (value == StringTable.Lookup(-823272167))
				{
					// The map is cleared before the registry lookup, so when the registry has no
					// entry for this PostScript name the map is left empty.
					MapperOf(document).CharMap().Clear();
					CharacterNameMap names = RegistryHolder.Instance().GetRegistry().Find(document.GetPostScriptName());
					if (names == null)
						continue;

					foreach (int code in names.Keys)
					{
						MapperOf(document).CharMap().SetEntry(code, names[code]);
					}
				}
			}
			else if (key == StringTable.Lookup(-823268855))
			{
				StyleOf(document).SetFirstText((string)entry.GetValue());
			}
			else if (key == StringTable.Lookup(-823270392))
			{
				StyleOf(document).SetSecondText((string)entry.GetValue());
			}
			else if (key == StringTable.Lookup(-823270341))
			{
				StyleOf(document).SetThirdText((string)entry.GetValue());
			}
			else if (key == StringTable.Lookup(-823270239))
			{
				// ParseNumber also accepts text, so these values may come from string entries.
				StyleOf(document).SetFirstValue(ParseNumber(entry));
			}
			else if (key == StringTable.Lookup(-823270061))
			{
				StyleOf(document).SetSecondValue(ParseNumber(entry));
			}
			else if (key == StringTable.Lookup(-823270021))
			{
				StyleOf(document).SetThirdValue(ParseNumber(entry));
			}
			else if (key == StringTable.Lookup(-823272315))
			{
				StyleOf(document).SetFourthValue(ParseNumber(entry));
			}
			else if (key == StringTable.Lookup(-823272267))
			{
				StyleOf(document).SetFifthValue(ParseNumber(entry));
			}
			else if (key == StringTable.Lookup(-823272277))
			{
				StyleOf(document).SixthValue = ParseNumber(entry);
			}
			else if (key == StringTable.Lookup(-823272104))
			{
				StyleOf(document).SeventhValue = ParseNumber(entry);
			}
			else if (key == StringTable.Lookup(-823268630))
			{
				StyleOf(document).SetEighthValue(ParseNumber(entry));
			}
			else if (key == StringTable.Lookup(-823268706))
			{
				StyleOf(document).SetNinthValue(ParseNumber(entry));
			}
			else if (key == StringTable.Lookup(-823272120))
			{
				StyleOf(document).SetFlag(GetBoolean(entry));
			}
			else if (key == StringTable.Lookup(-823270354))
			{
				string value = (string)entry.GetValue();
				// Needs exactly four fields split on single spaces or tabs: "0 -200 1000 800"
				// works, but a doubled space yields an empty fifth part and the entry is skipped.
				// An unparsable number leaves the bounds unset.
				string[] parts = value.Split(new char[] { ' ', '\t' });
				if (parts.Length != 4)
					continue;

				try
				{
					StyleOf(document).SetBounds(new BoundsBox(NumberParser.Parse(parts[0]), NumberParser.Parse(parts[1]),
						NumberParser.Parse(parts[2]), NumberParser.Parse(parts[3])));
				}
				catch (FormatException)
				{
				}
			}
			else if (key == StringTable.Lookup(-823272881))
			{
				foreach (PdfDictionary line in ((PageResources)entry.GetValue()).GetEntries())
				{
					if (line.GetValueType() != PropertyType.String)
						continue;

					string text = (string)line.GetValue();
					MatchCollection matches = metricsRegex.Matches(text);
					string width = string.Empty;
					string name = string.Empty;
					string bounds = string.Empty;
					BoundsBox box = null;

					// When several matches occur in one line, later matches overwrite the width,
					// name and bounds taken from earlier ones.
					foreach (Match match in matches)
					{
						if (match.Groups[StringTable.Lookup(-823272148)].Success)
							width = match.Groups[StringTable.Lookup(-823272148)].Value;
						if (match.Groups[StringTable.Lookup(-823287925)].Success)
							name = match.Groups[StringTable.Lookup(-823287925)].Value;
						if (match.Groups[StringTable.Lookup(-823288725)].Success)
							bounds = match.Groups[StringTable.Lookup(-823288725)].Value.Trim();
					}

					// The box stays null when bounds are missing or malformed; the glyph is still
					// added.
					if (!string.IsNullOrEmpty(bounds))
					{
						string[] parts = bounds.Split(new char[] { ' ', '\t' });
						if (parts.Length == 4)
						{
							try
							{
								box = new BoundsBox(NumberParser.Parse(parts[0]), NumberParser.Parse(parts[1]),
									NumberParser.Parse(parts[2]), NumberParser.Parse(parts[3]));
							}
							catch (FormatException)
							{
							}
						}
					}

					try
					{
						// The width must be integer text: "250" works, while "250.5" or an empty
						// width throws FormatException, which is logged, and the glyph is skipped.
						StyleOf(document).AddGlyph(new NamedToken(name), (double)int.Parse(width), box);
					}
					catch (FormatException)
					{
						NoOpLogger.Log(string.Format(StringTable.Lookup(-823272153), name));
					}
				}
			}
			else if (key == StringTable.Lookup(-823272862))
			{
				foreach (PdfDictionary line in ((PageResources)entry.GetValue()).GetEntries())
				{
					if (line.GetValueType() != PropertyType.String)
						continue;

					string text = (string)line.GetValue();
					Match match = kerningRegex.Match(text);
					// Lines that do not match the pattern are skipped silently.
					if (!match.Success)
						continue;

					string first = match.Groups[StringTable.Lookup(-823271955)].Value;
					string second = match.Groups[StringTable.Lookup(-823271964)].Value;
					string amount = match.Groups[StringTable.Lookup(-823272033)].Value;
					try
					{
						// An unparsable amount is logged and only that pair is skipped.
						StyleOf(document).AddKerning(new NamedToken(first), new NamedToken(second), NumberParser.Parse(amount));
					}
					catch (FormatException)
					{
						NoOpLogger.Log(string.Format(StringTable.Lookup(-823272045), first, second));
					}
				}
			}
		}
	}

	//--------------------------------------------------------------------------
	private void ApplyStyles(object item)
	{
		foreach (PdfDictionary entry in ((StyleCollection)item).GetEntries())
		{
			ApplyEntry(document, entry);
		}
	}

	//--------------------------------------------------------------------------
	private void ApplyLayer(object item)
	{
		LayerNode layer = (LayerNode)item;
		foreach (PdfDictionary entry in layer.GetEntries())
		{
			ApplyEntry(document, entry);
		}
		// Stored after the entries have been applied; ReadEntries reads it back to size the buffer
		// for the styles pass.
		document.GetInfo().SetHeaderLength(layer.GetLength());
	}

	// fill glyph programs
	//--------------------------------------------------------------------------
	private static void LoadTags(FontSource font, PageResources resources)
	{
		// Replaces both tag structures, sized to the entry count. Each entry keeps its position,
		// and the index map points from each name to that position; with a duplicate name, the
		// later position wins in the map while both stay in the array.
		font.GetInfo().GetTags().Entries = new TagEntry[resources.GetEntries().Count];
		font.GetInfo().GetTags().Indexes = new Dictionary<string, int>();
		for (int i = 0; i < resources.GetEntries().Count; i++)
		{
			PdfDictionary entry = resources.GetEntries()[i];
			TagEntry tag = new TagEntry();
			tag.SetName(entry.GetKey());
			// Entries that are not binary get a name but no data.
			if (entry.GetValueType() == PropertyType.Binary)
			{
				tag.SetData((byte[])entry.GetValue());
			}
			font.GetInfo().GetTags().Entries[i] = tag;
			font.GetInfo().GetTags().Indexes[tag.GetName()] = i;
		}
	}

	// fill subroutines
	//--------------------------------------------------------------------------
	private static void LoadPalette(FontSource font, ColorTable table)
	{
		// A fresh palette replaces any earlier one on each call.
		font.GetInfo().GetSettings().SetPalette(new ColorPalette());
		font.GetInfo().GetSettings().GetPalette().Specs = new ColorSpec[table.GetEntries().Count];
		for (int i = 0; i < table.GetEntries().Count; i++)
		{
			ColorEntry item = table.GetEntries()[i];
			ColorSpec spec = new ColorSpec();
			if (item.GetData() != null)
			{
				spec.SetData(item.GetData());
			}
			// Each spec goes to the slot given by the item's value, not by its position. With
			// three items whose values are 0, 5 and 1, the array has length 3, value 5 is dropped,
			// and slot 2 stays null.
			if (item.GetValue() >= 0 && item.GetValue() < font.GetInfo().GetSettings().GetPalette().Specs.Length)
			{
				font.GetInfo().GetSettings().GetPalette().Specs[item.GetValue()] = spec;
			}
		}
	}

	// apply one font program entry
	//--------------------------------------------------------------------------
	private void ApplyEntry(FontSource font, PdfDictionary entry)
	{
		if (entry.GetValueType() == PropertyType.Dictionary)
		{
			// One dictionary key fills the tags; any other nested dictionary is applied
			// recursively into the same font, so its keys are treated as if they were top-level.
			if (entry.GetKey() == StringTable.Lookup(-823270172))
			{
				LoadTags(document, (PageResources)entry.GetValue());
				return;
			}
			ApplyEntries(font, (PageResources)entry.GetValue());
			return;
		}

		// Keys are tested in order and only the first match applies. Wrongly typed values are
		// still stored, as an empty string, int.MinValue or double.MinValue from the getters.
		string key = entry.GetKey();

		if (key == StringTable.Lookup(-823270282))
			font.GetInfo().GetDescription().SetFirstText(GetText(entry));
		else if (key == StringTable.Lookup(-823270300))
			font.GetInfo().GetDescription().SetSecondText(GetText(entry));
		else if (key == StringTable.Lookup(-823270373))
			font.GetInfo().GetDescription().SetThirdText(GetText(entry));
		else if (key == StringTable.Lookup(-823270392))
			font.GetInfo().GetDescription().SetFourthText(GetText(entry));
		else if (key == StringTable.Lookup(-823270341))
			font.GetInfo().GetDescription().SetFifthText(GetText(entry));
		else if (key == StringTable.Lookup(-823270239))
			font.GetInfo().GetDescription().SetFirstValue(GetNumber(entry));
		else if (key == StringTable.Lookup(-823270220))
			font.GetInfo().GetDescription().SetFlag(GetBoolean(entry));
		else if (key == StringTable.Lookup(-823270061))
			font.GetInfo().GetDescription().SetSecondValue(GetNumber(entry));
		else if (key == StringTable.Lookup(-823270021))
			font.GetInfo().GetDescription().SetThirdValue(GetNumber(entry));
		else if (key == StringTable.Lookup(-823268855))
			font.GetInfo().SetName(GetText(entry));
		else if (key == StringTable.Lookup(-823270153))
			ApplyEncoding(font, entry);
		else if (key == StringTable.Lookup(-823270046))
			font.GetInfo().SetIdentifier(GetInteger(entry));
		else if (key == StringTable.Lookup(-823319995))
			font.GetInfo().SetKind(GetInteger(entry));
		else if (key == StringTable.Lookup(-823270087))
			font.GetInfo().GetTransform().SetValues(GetNumbers(entry));
		else if (key == StringTable.Lookup(-823270354))
			font.GetInfo().GetBounds().SetValues(GetNumbers(entry));
		else if (key == StringTable.Lookup(-823270177))
			font.GetInfo().SetMode(GetInteger(entry));
		else if (key == StringTable.Lookup(-823319942))
			font.GetInfo().GetRemarks().SetText(GetText(entry));
		else if (key == StringTable.Lookup(-823270104))
			font.GetInfo().SetWidth((double)GetInteger(entry));
		else if (key == StringTable.Lookup(-823274904))
			font.GetInfo().GetSettings().SetFirstText(GetText(entry));
		else if (key == StringTable.Lookup(-823319960))
			font.GetInfo().GetSettings().SetSecondText(GetText(entry));
		else if (key == StringTable.Lookup(-823319965))
			font.GetInfo().GetSettings().SetThirdText(GetText(entry));
		else if (key == StringTable.Lookup(-823268718))
			LoadPalette(document, GetTable(entry));
		else if (key == StringTable.Lookup(-823320038))
			font.GetInfo().GetSettings().SetThirdText(entry.GetValue().ToString());
		else if (key == StringTable.Lookup(-823268815))
			font.GetInfo().GetSettings().SetFirstValues(GetNumbers(entry));
		else if (key == StringTable.Lookup(-823268832))
			font.GetInfo().GetSettings().SetSecondValues(GetNumbers(entry));
		else if (key == StringTable.Lookup(-823268653))
			font.GetInfo().GetSettings().SetThirdValues(GetNumbers(entry));
		else if (key == StringTable.Lookup(-823268611))
			font.GetInfo().GetSettings().SetFourthValues(GetNumbers(entry));
		else if (key == StringTable.Lookup(-823268514))
			font.GetInfo().GetSettings().SetScale(GetNumber(entry));
		else if (key == StringTable.Lookup(-823268530))
			font.GetInfo().GetSettings().SetFirstCount(GetInteger(entry));
		else if (key == StringTable.Lookup(-823268482))
			font.GetInfo().GetSettings().SetSecondCount(GetInteger(entry));
		else if (key == StringTable.Lookup(-823268630))
			font.GetInfo().GetSettings().SetFourthText(GetText(entry));
		else if (key == StringTable.Lookup(-823268706))
			font.GetInfo().GetSettings().SetFifthText(GetText(entry));
		else if (key == StringTable.Lookup(-823268497))
			font.GetInfo().GetSettings().SetSixthText(GetText(entry));
		else if (key == StringTable.Lookup(-823268577))
			font.GetInfo().GetSettings().SetSeventhText(GetText(entry));
		else if (key == StringTable.Lookup(-823268593))
			font.GetInfo().GetSettings().SetFlag(GetBoolean(entry));
		else if (key == StringTable.Lookup(-823268545))
			font.GetInfo().GetSettings().SetThirdCount(GetInteger(entry));
		else if (key == StringTable.Lookup(-823320059))
			font.GetInfo().GetSettings().SetFourthCount(GetInteger(entry));
		else if (key == StringTable.Lookup(-823273285))
		{
			font.GetInfo().GetSettings().SetFifthCount(GetInteger(entry));
			// Resets the shared buffer's size from the settings' skip length right after this
			// count is stored, while the styles pass is still reading from it.
			workBuffer.SetSize(font.GetInfo().GetSettings().GetSkipLength());
		}
		else if (key == StringTable.Lookup(-823320006))
			font.GetInfo().GetSettings().SetEighthText(GetText(entry));
		else if (key == StringTable.Lookup(-823320027))
			font.GetInfo().GetSettings().SetFlag(GetBoolean(entry));
	}

	// fill character encoding
	//--------------------------------------------------------------------------
	private static void ApplyEncoding(FontSource font, PdfDictionary entry)
	{
		// A named encoding is accepted only for one fixed name. Any other name throws
		// NotSupportedException, which Load wraps.
		if (entry.GetValueType() == PropertyType.String)
		{
			string name = GetText(entry);
			if (name == StringTable.Lookup(-823319851))
			{
				MapperOf(font).CharMap().LoadDefaults();
				return;
			}
			throw new NotSupportedException(string.Format(StringTable.Lookup(-823319870), name));
		}

		// Values that are neither a string nor a table are ignored.
		if (entry.GetValueType() != PropertyType.Table)
			return;

		foreach (ColorEntry item in ((ColorTable)entry.GetValue()).GetEntries())
		{
			// A loop item must capture start, step and end. Each code from start to end inclusive
			// is then given one fixed glyph name: start 0, step 1 and end 255 set 256 codes. The
			// counter is a long, so adding step cannot overflow int before the end test.
			if (item.GetKind() == HintKind.Loop)
			{
				Regex loopRegex = new Regex(StringTable.Lookup(-823319918));
				string text = Encoding.ASCII.GetString(item.GetData());
				Match match = loopRegex.Match(text);
				if (match.Groups[StringTable.Lookup(-823319903)].Success
					&& match.Groups[StringTable.Lookup(-823319718)].Success
					&& match.Groups[StringTable.Lookup(-823319729)].Success)
				{
					int start = int.Parse(match.Groups[StringTable.Lookup(-823319903)].Value);
					int step = int.Parse(match.Groups[StringTable.Lookup(-823319718)].Value);
					int end = int.Parse(match.Groups[StringTable.Lookup(-823319729)].Value);
					// A step of zero or less would never reach end, so the loop runs only for a
					// positive step.
					if (step > 0)
					{
						for (long code = start; code <= end; code += step)
						{
							MapperOf(font).CharMap().SetEntry((int)code, StringTable.Lookup(-823270469));
						}
					}
				}
			}
			else if (item.GetKind() == HintKind.Assignment)
			{
				// Maps the item's value, taken as a code, to its data read as ASCII text.
				MapperOf(font).CharMap()[item.GetValue()] = Encoding.ASCII.GetString(item.GetData());
			}
		}
	}

	// convert to array of numbers
	//--------------------------------------------------------------------------
	private static double[] GetNumbers(PdfDictionary entry)
	{
		try
		{
			// Only Array-typed entries holding text are split; empty parts are skipped, so "1 0  0
			// 1" still gives four values. Empty text, any other type, or a part that fails to
			// parse returns an empty array, and a parse failure is logged as well.
			if (entry.GetValueType() == PropertyType.Array)
			{
				string text = (string)entry.GetValue();
				if (text.Length > 0)
				{
					string[] parts = text.Trim().Split(new char[] { ' ', '\t' });
					int count = 0;
					foreach (string part in parts)
					{
						if (!string.IsNullOrEmpty(part))
							count++;
					}

					double[] values = new double[count];
					int index = 0;
					foreach (string part in parts)
					{
						if (!string.IsNullOrEmpty(part))
							values[index++] = NumberParser.Parse(part);
					}
					return values;
				}
			}
		}
		catch (FormatException)
		{
			NoOpLogger.Log(string.Format(StringTable.Lookup(-823319738), (string)entry.GetValue()));
		}
		return new double[0];
	}

	// convert to string value
	//--------------------------------------------------------------------------
	private static string GetText(PdfDictionary entry)
	{
		// Any other type gives an empty string.
		if (entry.GetValueType() == PropertyType.String)
			return (string)entry.GetValue();

		return string.Empty;
	}

	// convert to int value
	//--------------------------------------------------------------------------
	private static int GetInteger(PdfDictionary entry)
	{
		// A real value is truncated toward zero, so 2.9 gives 2 and -2.9 gives -2; other types
		// give int.MinValue.
		if ((entry.GetValueType() == PropertyType.Real) || (entry.GetValueType() == PropertyType.Integer))
		{
			if (entry.GetValue() is double)
				return (int)(double)entry.GetValue();
			if (entry.GetValue() is int)
				return (int)entry.GetValue();
		}

		return int.MinValue;
	}

	// convert to float value
	//--------------------------------------------------------------------------
	private static double GetNumber(PdfDictionary entry)
	{
		if (entry.GetValueType() == PropertyType.Real && entry.GetValue() is double)
			return (double)entry.GetValue();
		if (entry.GetValueType() == PropertyType.Integer && entry.GetValue() is int)
			return (double)(int)entry.GetValue();

		// Other types give double.MinValue.
		return double.MinValue;
	}

	// convert number or text to float value
	//--------------------------------------------------------------------------
	private static double ParseNumber(PdfDictionary entry)
	{
		if (entry.GetValueType() == PropertyType.Real && entry.GetValue() is double)
			return (double)entry.GetValue();
		if (entry.GetValueType() == PropertyType.Integer && entry.GetValue() is int)
			return (double)(int)entry.GetValue();

		if (entry.GetValueType() == PropertyType.String && entry.GetValue() is string)
		{
			// TryParse sets value to 0 on failure, so unparsable text returns 0, while other types
			// return double.MinValue.
			double value = double.MinValue;
			double.TryParse(NumberParser.Normalize((string)entry.GetValue()), NumberStyles.Float,
				CultureInfo.InvariantCulture, out value);
			return value;
		}

		return double.MinValue;
	}

	// convert to bool value
	//--------------------------------------------------------------------------
	private static bool GetBoolean(PdfDictionary entry)
	{
		if (entry.GetValueType() == PropertyType.String && entry.GetValue() is string)
		{
			try
			{
				// bool.Parse ignores case and surrounding white space; any other text falls
				// through to false.
				return bool.Parse((string)entry.GetValue());
			}
			catch (FormatException)
			{
			}
		}
		return false;
	}

	// returns table value
	//--------------------------------------------------------------------------
	private static ColorTable GetTable(PdfDictionary entry)
	{
		if (entry.GetValueType() == PropertyType.Table)
			return (ColorTable)entry.GetValue();

		// Any other type gives null.
		return null;
	}

	//--------------------------------------------------------------------------
	private void ApplyEntries(FontSource font, PageResources resources)
	{
		// Together with ApplyEntry, this recurses through nested dictionaries of any depth.
		foreach (PdfDictionary entry in resources.GetEntries())
		{
			ApplyEntry(font, entry);
		}
	}
}
