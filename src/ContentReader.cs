/*
 * Reads a tree of named attribute entries into content nodes and typed values. Callers nest
 * BeginPage or BeginPageWithLayout with EndPage; each call pushes or pops an AttributeValue on
 * pageStack, and EndPage builds the finished entry into a ContentNode, then hands it to the
 * enclosing entry or keeps it as the root. The TryGet methods look a name up in the innermost open
 * RenderScope when there is one, otherwise in currentPage. The composite readers open a
 * RenderScope on a nested entry so that their field lookups read from that entry. Fonts and path
 * codecs are cached for the reader's lifetime.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using Aspose.Rendering;
using Ft = Aspose.Foundation.Drawing;

internal sealed class ContentReader : LocaleProvider, IDisposable
{
	/// <summary>
	/// Open entries, innermost on top. While any are open, currentPage is the top entry; it becomes
	/// null after the outermost EndPage.
	/// </summary>
	private readonly Stack<AttributeValue> pageStack = new Stack<AttributeValue>();
	/// <summary>
	/// Fonts keyed by GetFontKey, so repeated requests for the same family, style, capitals and
	/// size reuse one FontInfo.
	/// </summary>
	private readonly Dictionary<int, FontInfo> fontCache = new Dictionary<int, FontInfo>();

	private AttributeValue currentPage;

	private ContentNode rootItem;

	/// <summary>
	/// Path codecs already read, keyed by their data offset, so LoadStreams reads each offset's
	/// figures only once.
	/// </summary>
	private Dictionary<int, PathStreamCodec> codecCache = new Dictionary<int, PathStreamCodec>();

	public ContentReader()
	{
	}

	/// <summary>
	/// Same as BeginPage, except that the new entry is also given a serializer; both push the entry
	/// and make it current.
	/// </summary>
	public void BeginPageWithLayout(string name, NamedEntryRegistry entries, ElementSerializer serializer)
	{
		currentPage = new AttributeValue(name, serializer, entries);
		pageStack.Push(currentPage);
	}

	public void BeginPage(string name, NamedEntryRegistry entries)
	{
		currentPage = new AttributeValue(name, entries);
		pageStack.Push(currentPage);
	}

	/// <summary>
	/// Closes the innermost entry. Calls must pair with BeginPage, because Pop on an empty stack
	/// throws InvalidOperationException.
	/// </summary>
	public void EndPage()
	{
		AttributeValue parent = null;
		pageStack.Pop();
		if (pageStack.Count != 0)
		{
			parent = pageStack.Peek();
		}

		// The builder runs before currentPage moves to the parent, so any lookups it makes through
		// this reader without a scope still read the entry being closed.
		if (currentPage.HasBuilder())
		{
			ContentNode node = currentPage.GetBuilder().Build(this);

			// Children collected for the entry are attached only when the built node is a
			// ShapeContainer; for any other node type they are not attached.
			if (currentPage.HasChildren())
			{
				ShapeContainer container = node as ShapeContainer;
				if (container != null)
				{
					foreach (ContentNode child in currentPage.GetChildren())
					{
						container.AddChild(child);
					}
				}
			}

			// A built node is registered on the parent under the entry's name, and the outermost
			// built node becomes the root that GetRootItem returns.
			if (parent != null)
			{
				parent.AddNode(currentPage.GetName(), node);
			}
			else
			{
				rootItem = node;
			}
		}
		else if (parent != null)
		{
			// An entry without a builder is attached to the parent as a raw entry. An outermost
			// entry without a builder sets no root.
			parent.AddChild(currentPage);
		}

		currentPage = parent;
	}

	/// <summary>
	/// Does nothing when no entry is open.
	/// </summary>
	public void SetCurrentName(string name)
	{
		if (currentPage != null)
		{
			currentPage.SetText(name);
		}
	}

	public ContentNode GetRootItem()
	{
		return rootItem;
	}

	/// <summary>
	/// Parses with the provider's Culture. A value that is present but malformed throws from
	/// float.Parse instead of returning false; TryGetDouble and TryGetInt behave the same way.
	/// </summary>
	public bool TryGetFloat(string name, out float value)
	{
		string text;
		if (TryGetString(name, out text))
		{
			value = float.Parse(text, Culture);
			return true;
		}
		value = 0f;
		return false;
	}

	public bool TryGetDouble(string name, out double value)
	{
		string text;
		if (TryGetString(name, out text))
		{
			value = double.Parse(text, Culture);
			return true;
		}
		value = 0d;
		return false;
	}

	public bool TryGetInt(string name, out int value)
	{
		string text;
		if (TryGetString(name, out text))
		{
			value = int.Parse(text, Culture);
			return true;
		}
		value = 0;
		return false;
	}

	public bool TryGetBool(string name, out bool value)
	{
		string text;
		if (TryGetString(name, out text))
		{
			// bool.Parse takes no culture and accepts only true or false, ignoring letter case.
			value = bool.Parse(text);
			return true;
		}
		value = false;
		return false;
	}

	/// <summary>
	/// Unlike the other readers, value is passed by ref, so a missing name leaves the caller's
	/// default untouched. A name that is present but does not parse as a TEnum member resets value
	/// to default(TEnum) and returns false.
	/// </summary>
	public bool TryGetEnum<TEnum>(string name, ref TEnum value) where TEnum : struct
	{
		string text;
		if (TryGetString(name, out text))
		{
			try
			{
				value = (TEnum) Enum.Parse(typeof (TEnum), text);
			}
			catch
			{
				value = default(TEnum);
				return false;
			}

			return true;
		}

		return false;
	}

	public bool TryGetFloatArray(string name, out float[] value)
	{
		string text;
		if (TryGetString(name, out text))
		{
			// Values must be separated by exactly one space: "1 2.5 3" gives {1, 2.5, 3}, while
			// doubled or trailing spaces produce empty parts that float.Parse rejects.
			string[] parts = text.Split(new[] {' '});
			value = new float[parts.Length];
			for (int index = 0; index < parts.Length; index++)
			{
				value[index] = float.Parse(parts[index], Culture);
			}

			return true;
		}
		value = null;
		return false;
	}

	public bool TryGetMatrix(string name, out AffineMatrix2 value)
	{
		string text;
		if (TryGetString(name, out text))
		{
			// Expects at least six space-separated numbers, passed to AffineMatrix2 in order.
			// Extra numbers are ignored, and fewer than six throw IndexOutOfRangeException.
			string[] parts = text.Split(new[] {' '});
			value = new AffineMatrix2(float.Parse(parts[0], Culture),
						float.Parse(parts[1], Culture),
						float.Parse(parts[2], Culture),
						float.Parse(parts[3], Culture),
						float.Parse(parts[4], Culture),
						float.Parse(parts[5], Culture));

			return true;
		}
		value = null;
		return false;
	}

	public bool TryGetHandle(string name, out Color2 value)
	{
		string text;
		if (TryGetString(name, out text))
		{
			// Skips the first character and parses the rest as hex into the packed argb value.
			int argb = NumberFormatter2.ParseHex(text.Substring(1));
			value = new Color2(argb);
			return true;
		}
		value = null;
		return false;
	}

	/// <summary>
	/// While a RenderScope is open, only its context is searched and currentPage is never
	/// consulted. A context without values, or a name it maps to null, gives false.
	/// </summary>
	public bool TryGetString(string name, out string value)
	{
		if (RenderScope.GetCurrent() == null)
		{
			if (currentPage.GetAttributes().Contains(name))
			{
				value = currentPage.GetAttributes().Lookup(name);
				return true;
			}
		}
		else
		{
			AttributeValue context = RenderScope.GetCurrent().GetContext();
			if (context.HasValues())
			{
				value = context.GetValue(name);

				return value != null;
			}
		}

		value = null;
		return false;
	}

	public bool TryGetNameString(string name, out string value)
	{
		AttributeValue page;
		if (TryGetPage(name, out page))
		{
			// An entry with no text yields an empty string, so a true result always comes with a
			// non-null value.
			value = page.GetText() ?? string.Empty;
			return true;
		}

		value = null;
		return false;
	}

	public string GetCurrentName()
	{
		// Requires an open RenderScope; TryGetStringList calls this inside each item's scope to
		// read that item's text.
		return RenderScope.GetCurrent().GetContext().GetText();
	}

	public bool TryGetPointF(string name, out PointF value)
	{
		AttributeValue page;
		if (TryGetPage(name, out page))
		{
			// Opening a RenderScope on the entry makes TryReadPointF read that entry's fields
			// instead of the caller's; the scope is disposed before the method returns.
			using (RenderScope scope = new RenderScope(page))
			{
				return TryReadPointF(out value);
			}
		}

		value = Point.Empty;
		return false;
	}

	public bool TryGetSizeF(string name, out SizeF value)
	{
		AttributeValue page;
		if (TryGetPage(name, out page))
		{
			using (RenderScope scope = new RenderScope(page))
			{
				return TryReadSizeF(out value);
			}
		}

		value = SizeF.Empty;
		return false;
	}

	/// <summary>
	/// Reads two floats from the current scope or entry. Both must be present, otherwise value is
	/// PointF.Empty and the result is false.
	/// </summary>
	public bool TryReadPointF(out PointF value)
	{
		float x, y;
		if (TryGetFloat(StringTable.Lookup(-823287845), out x) && TryGetFloat(StringTable.Lookup(-823288029), out y))
		{
			value = new PointF(x, y);
			return true;
		}

		value = PointF.Empty;
		return false;
	}

	public bool TryReadSizeF(out SizeF value)
	{
		float width, height;
		if (TryGetFloat(StringTable.Lookup(-823221187), out width) && TryGetFloat(StringTable.Lookup(-823221199), out height))
		{
			value = new SizeF(width, height);
			return true;
		}

		value = SizeF.Empty;
		return false;
	}

	/// <summary>
	/// Reads the same four fields as TryReadPointF and TryReadSizeF together, inside one scope; any
	/// missing field gives RectangleF.Empty and false.
	/// </summary>
	public bool TryGetRectangleF(string name, out RectangleF value)
	{
		AttributeValue page;
		if (TryGetPage(name, out page))
		{
			using (RenderScope scope = new RenderScope(page))
			{
				float x, y, width, height;
				if (TryGetFloat(StringTable.Lookup(-823287845), out x) && TryGetFloat(StringTable.Lookup(-823288029), out y) && TryGetFloat(StringTable.Lookup(-823221187), out width) && TryGetFloat(StringTable.Lookup(-823221199), out height))
				{
					value = new RectangleF(x, y, width, height);

					return true;
				}
			}
		}

		value = RectangleF.Empty;
		return false;
	}

	/// <summary>
	/// Needs a bounds rectangle and a jump type. A page number takes precedence over a target
	/// string, and with neither the region carries only the jump type. Missing bounds, or a missing
	/// or unparsable jump type, returns false with value null.
	/// </summary>
	public bool TryGetJump(string name, out ClipRegion value)
	{
		value = null;
		AttributeValue page;
		if (TryGetPage(name, out page))
		{
			using (RenderScope scope = new RenderScope(page))
			{
				RectangleF bounds;
				// A scope is already open on page here, so this nested rectangle is resolved
				// inside the jump entry.
				if (!TryGetRectangleF(StringTable.Lookup(-823215987), out bounds))
				{
					return false;
				}

				ApsJumpType jumpType = ApsJumpType.NoJump;
				if (TryGetEnum(StringTable.Lookup(-823215940), ref jumpType))
				{
					int pageNumber;
					if (TryGetInt(StringTable.Lookup(-823313603), out pageNumber))
					{
						value = new ClipRegion(bounds, pageNumber);

						return true;
					}

					string target;
					if (TryGetString(StringTable.Lookup(-823323555), out target))
					{
						value = new ClipRegion(bounds, target);

						return true;
					}

					value = new ClipRegion(bounds, jumpType);

					return true;
				}
			}
		}

		return false;
	}

	public bool TryGetDoubleRect(string name, out ImageData value)
	{
		value = null;
		AttributeValue page;
		if (TryGetPage(name, out page))
		{
			using (RenderScope scope = new RenderScope(page))
			{
				double x, y, width, height;
				// All four doubles are required; if any is absent the result is false and value
				// stays null.
				if (TryGetDouble(StringTable.Lookup(-823215955), out x) && TryGetDouble(StringTable.Lookup(-823215966), out y) && TryGetDouble(StringTable.Lookup(-823215790), out width) && TryGetDouble(StringTable.Lookup(-823215808), out height))
				{
					value = new ImageData(x, y, width, height);

					return true;
				}
			}
		}

		return false;
	}

	public bool TryGetPair(string name, out ComparisonReport value)
	{
		value = null;
		AttributeValue page;
		if (TryGetPage(name, out page))
		{
			using (RenderScope scope = new RenderScope(page))
			{
				Color2 first, second;
				// Both colour fields must be present to produce a result.
				if (TryGetHandle(StringTable.Lookup(-823215757), out first) && TryGetHandle(StringTable.Lookup(-823215773), out second))
				{
					value = new ComparisonReport(second, first);
					return true;
				}
			}
		}

		return false;
	}

	/// <summary>
	/// Tries the name as an attribute entry first, then as a child item. Either way, true only
	/// means the name exists: value is null when the content or item is not a GlyphPath.
	/// </summary>
	public bool TryGetResource(string name, out GlyphPath value)
	{
		AttributeValue page;
		if (TryGetPage(name, out page))
		{
			value = page.GetContent() as GlyphPath;

			return true;
		}

		ContentNode item;
		if (TryGetItem(name, out item))
		{
			value = item as GlyphPath;
			return true;
		}

		value = null;
		return false;
	}

	public bool TryGetPen(string name, out StrokeStyle value)
	{
		value = null;
		AttributeValue page;
		if (TryGetPage(name, out page))
		{
			using (RenderScope scope = new RenderScope(page))
			{
				// Starts from a black stroke and overrides each property below only when it is
				// present. Once the entry exists the result is true, even if no property was
				// found.
				value = new StrokeStyle(Color2.Black);
				Ft.DrPenAlignment alignment = Ft.DrPenAlignment.Left;
				if (TryGetEnum(StringTable.Lookup(-823215856), ref alignment))
				{
					value.SetAlignment(alignment);
				}

				float[] compoundArray;
				if (TryGetFloatArray(StringTable.Lookup(-823215872), out compoundArray))
				{
					value.SetCompoundArray(compoundArray);
				}

				DashCap dashCap = DashCap.Flat;
				if (TryGetEnum(StringTable.Lookup(-823215828), ref dashCap))
				{
					value.SetDashCap(dashCap);
				}

				float dashOffset;
				if (TryGetFloat(StringTable.Lookup(-823215838), out dashOffset))
				{
					value.SetDashOffset(dashOffset);
				}

				float[] dashPattern;
				if (TryGetFloatArray(StringTable.Lookup(-823215667), out dashPattern))
				{
					value.SetDashPattern(dashPattern);
				}

				DashStyle dashStyle = DashStyle.Solid;
				if (TryGetEnum(StringTable.Lookup(-823215617), ref dashStyle))
				{
					value.SetDashStyle(dashStyle);
				}

				LineCap endCap = LineCap.Flat;
				if (TryGetEnum(StringTable.Lookup(-823215633), ref endCap))
				{
					value.SetEndCap(endCap);
				}

				LineJoin lineJoin = LineJoin.Bevel;
				if (TryGetEnum(StringTable.Lookup(-823215646), ref lineJoin))
				{
					value.SetLineJoin(lineJoin);
				}

				float miterLimit;
				if (TryGetFloat(StringTable.Lookup(-823215725), out miterLimit))
				{
					value.SetMiterLimit(miterLimit);
				}

				LineCap startCap = LineCap.Flat;
				if (TryGetEnum(StringTable.Lookup(-823215742), ref startCap))
				{
					value.SetStartCap(startCap);
				}

				float width;
				if (TryGetFloat(StringTable.Lookup(-823221187), out width))
				{
					value.SetWidth(width);
				}

				FontSource2 brush;
				// The brush is a nested entry read through TryGetTransform, which opens a further
				// scope inside this one.
				if (TryGetTransform(StringTable.Lookup(-823215693), out brush))
				{
					value.SetBrush(brush);
				}

				return true;
			}
		}

		return false;
	}

	public bool TryGetTransform(string name, out FontSource2 value)
	{
		AttributeValue page;
		if (TryGetPage(name, out page))
		{
			using (RenderScope scope = new RenderScope(page))
			{
				// FillReader gets this reader and does its lookups while the scope on page is
				// open.
				return new FillReader(this).TryRead(out value);
			}
		}
		value = null;
		return false;
	}

	public bool TryGetFont(string name, out FontInfo value)
	{
		AttributeValue page;
		if (TryGetPage(name, out page))
		{
			using (RenderScope scope = new RenderScope(page))
			{
				FontStyle style = FontStyle.Regular;
				// Size, style and family are required; capitals is optional and stays Normal when
				// absent.
				if (TryGetFloat(StringTable.Lookup(-823215705), out float size) &&
					TryGetEnum(StringTable.Lookup(-823214506), ref style) &&
					TryGetString(StringTable.Lookup(-823270392), out string family))
				{
					Ft.FontCapitals capitals = Ft.FontCapitals.Normal;
					TryGetEnum(StringTable.Lookup(-823214518), ref capitals);
					// The cache is checked before any font data is loaded, so the key does not
					// include the data index: entries with the same family, style, capitals and
					// size share whichever font was loaded first.
					int key = GetFontKey(family, style, capitals, size);
					if (fontCache.ContainsKey(key))
					{
						value = fontCache[key];
						return true;
					}

					int dataIndex;
					// With a data index, the font is parsed from the context's embedded bytes;
					// otherwise FontManager supplies it by family. Of the capitals values, only
					// SmallCaps has an effect, passed on as a flag.
					if (TryGetInt(StringTable.Lookup(-823214469), out dataIndex))
					{
						ByteArrayFontSource source = new ByteArrayFontSource(Context().GetData(dataIndex));
						FontMetrics2 metrics = new TrueTypeFont().ReadFont(source, string.Empty);
						value = new FontInfo(size, style, metrics, capitals == Ft.FontCapitals.SmallCaps);
					}
					else
					{
						value = FontManager.GetInstance().GetFont(family, size, style, capitals == Ft.FontCapitals.SmallCaps);
					}

					fontCache.Add(key, value);

					return true;
				}
			}
		}

		value = null;
		return false;
	}

	public bool TryGetBytes(string name, out byte[] value)
	{
		AttributeValue page;
		if (TryGetPage(name, out page))
		{
			using (RenderScope scope = new RenderScope(page))
			{
				int dataIndex;
				if (TryGetInt(StringTable.Lookup(-823214469), out dataIndex))
				{
					value = Context().GetData(dataIndex);
					return true;
				}
			}
		}

		value = null;
		return false;
	}

	public bool TryGetStringList(string name, out List<string> value)
	{
		AttributeValue page;
		if (TryGetPage(name, out page))
		{
			using (RenderScope scope = new RenderScope(page))
			{
				value = new List<string>();
				// Each item is opened in its own scope so that GetCurrentName reads that item's
				// text. An entry with no items gives an empty list and true.
				foreach (AttributeValue item in scope.GetContext().GetItems())
				{
					using (RenderScope itemScope = new RenderScope(item))
					{
						value.Add(GetCurrentName());
					}
				}

				return true;
			}
		}

		value = null;
		return false;
	}

	/// <summary>
	/// Replaces each of the image's path codecs with the cached instance for its offset, or reads
	/// its figures from the context data at that offset and caches it. Later images that share an
	/// offset therefore get the same codec, already read. Returns early when the image has no codec
	/// array.
	/// </summary>
	public void LoadStreams(ImageData2 image)
	{
		if (image.GetPathCodecs() == null)
		{
			return;
		}

		for (int i = 0; i < image.GetPathCodecs().Length; i++)
		{
			if (codecCache.ContainsKey(image.GetPathCodecs()[i].GetOffset()))
			{
				image.GetPathCodecs()[i] = codecCache[image.GetPathCodecs()[i].GetOffset()];
			}
			else
			{
				using (BinaryReader reader = new BinaryReader(new MemoryStream(Context().GetData(image.GetPathCodecs()[i].GetOffset()))))
				{
					image.GetPathCodecs()[i].ReadFigures(reader);
				}

				if (!codecCache.ContainsKey(image.GetPathCodecs()[i].GetOffset()))
				{
					codecCache.Add(image.GetPathCodecs()[i].GetOffset(), image.GetPathCodecs()[i]);
				}
			}
		}
	}

	public bool TryGetStringMap(string name, out Dictionary<string, string> value)
	{
		AttributeValue page;
		if (TryGetPage(name, out page))
		{
			using (RenderScope scope = new RenderScope(page))
			{
				value = new Dictionary<string, string>();
				foreach (AttributeValue item in scope.GetContext().GetItems())
				{
					using (RenderScope itemScope = new RenderScope(item))
					{
						string key, entry;
						// Items missing either field are skipped, and a repeated key makes
						// Dictionary.Add throw ArgumentException.
						if (TryGetString(StringTable.Lookup(-823221411), out key) &&
							TryGetString(StringTable.Lookup(-823215884), out entry))
						{
							value.Add(key, entry);
						}
					}
				}

				return true;
			}
		}

		value = null;
		return false;
	}

	public bool TryGetHandleArray(string name, out Color2[] value)
	{
		AttributeValue page;
		if (TryGetPage(name, out page))
		{
			using (RenderScope scope = new RenderScope(page))
			{
				List<Color2> colors = new List<Color2>();
				foreach (AttributeValue item in scope.GetContext().GetItems())
				{
					using (RenderScope itemScope = new RenderScope(item))
					{
						Color2 color;
						// Items without a colour are skipped, so the array can be shorter than the
						// item count, or empty.
						if (TryGetHandle(StringTable.Lookup(-823215884), out color))
						{
							colors.Add(color);
						}
					}
				}

				value = colors.ToArray();
				return true;
			}
		}

		value = null;
		return false;
	}

	public bool TryGetXfArray(string name, out ColorStop[] value)
	{
		AttributeValue page;
		if (TryGetPage(name, out page))
		{
			using (RenderScope scope = new RenderScope(page))
			{
				List<ColorStop> stops = new List<ColorStop>();
				foreach (AttributeValue item in scope.GetContext().GetItems())
				{
					using (RenderScope itemScope = new RenderScope(item))
					{
						Color2 color;
						float offset;
						// Each stop needs both a colour and an offset; stops keep the items'
						// order.
						if (TryGetHandle(StringTable.Lookup(-823305151), out color) &&
							TryGetFloat(StringTable.Lookup(-823214486), out offset))
						{
							stops.Add(new ColorStop(color, offset));
						}
					}
				}

				value = stops.ToArray();
				return true;
			}
		}

		value = null;
		return false;
	}

	/// <summary>
	/// Uses the same rule as TryGetString but against attribute entries; the result is false when
	/// the searched entry has no attributes or none under name.
	/// </summary>
	public bool TryGetPage(string name, out AttributeValue value)
	{
		if (RenderScope.GetCurrent() == null)
		{
			value = currentPage.HasAttributes() ? currentPage.GetAttribute(name) : null;
		}
		else
		{
			AttributeValue context = RenderScope.GetCurrent().GetContext();
			value = context.HasAttributes() ? context.GetAttribute(name) : null;
		}

		return value != null;
	}

	/// <summary>
	/// Looks up a child node by name, choosing between the scope context and currentPage by the
	/// same rule as TryGetPage.
	/// </summary>
	public bool TryGetItem(string name, out ContentNode value)
	{
		if (RenderScope.GetCurrent() == null)
		{
			value = currentPage.HasChildren() ? currentPage.GetChild(name) : null;
		}
		else
		{
			AttributeValue context = RenderScope.GetCurrent().GetContext();
			value = context.HasChildren() ? context.GetChild(name) : null;
		}

		return value != null;
	}

	public IEnumerable<AttributeValue> GetPagesNamed(string name)
	{
		if (RenderScope.GetCurrent() == null)
		{
			return currentPage.GetAttributesNamed(name);
		}

		return RenderScope.GetCurrent().GetContext().GetAttributesNamed(name);
	}

	/// <summary>
	/// Only the current entry is disposed. The stack and font cache are emptied, while codecCache
	/// keeps its entries.
	/// </summary>
	public void Dispose()
	{
		if (currentPage != null)
		{
			currentPage.Dispose();
		}

		pageStack.Clear();
		fontCache.Clear();
	}

	private int GetFontKey(string family, FontStyle style, Ft.FontCapitals capitals, float size)
	{
		// Combines the hashes in the order size, capitals, style, family, each step multiplying by
		// 397 and then XOR-ing: ((sizeHash*397 ^ capitals)*397 ^ style)*397 ^ familyHash, wrapping
		// on overflow in the default unchecked context.
		return ((size.GetHashCode() * 397 ^ (int) capitals) * 397 ^ (int) style) * 397 ^ family.GetHashCode();
	}
}
