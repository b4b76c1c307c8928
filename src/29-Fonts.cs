using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Xml;
using Aspose.Xps.XpsModel;

/// <summary>
/// Base for builders that split an element into smaller elements within a tolerance, sharing the
/// splitter passed at construction.
/// </summary>
internal abstract class ShapeBuilder
{
	protected TileSplitter context;

	public abstract ImageElementBase[] Tessellate(float tolerance, ImageElementBase element);
	protected ShapeBuilder(TileSplitter splitter)
	{
		context = splitter;
	}
}

/// <summary>
/// Base for builders that fill an element from one XML node.
/// </summary>
internal abstract class XmlElementBuilder
{
	public abstract void BuildElement(XpsElement element, XmlNode node);
	protected XmlElementBuilder()
	{
	}
}

/// <summary>
/// Character map subtable that covers one contiguous run of codes starting at firstCode, as read
/// from the header at offsets 12 and 16.
/// </summary>
internal sealed class ChunkTable : CmapSubtable
{
	private Int32 firstCode;
	private Int32 entryCount;

	protected ChunkTable(ByteSource source, FontLoadOptions options) : base(source, 10, options)
	{
		firstCode = data.ReadUInt32(12);
		entryCount = data.ReadInt32(16);
	}

	public override int MapIndex(int code)
	{
		// Codes outside [firstCode, firstCode + entryCount) map to the missing glyph. For example,
		// with firstCode 32 and entryCount 95, codes 32 through 126 are looked up and 127 is not.
		if (code < firstCode || code >= firstCode + entryCount)
		{
			return FontConstants.MissingGlyph;
		}

		// The glyph data is indexed by offset from firstCode, so code 40 with firstCode 32 reads
		// entry 8.
		return GetGlyphData().ReadInt32(code - firstCode);
	}

	/// <summary>
	/// The subtable length is stored at offset 8 of the header.
	/// </summary>
	public override int GetLength()
	{
		return data.ReadUInt32(8);
	}

	public override EnumeratorBase<int> CreateEnumerator()
	{
		return new ChunkTable.ChunkEnumerator(this);
	}

	internal sealed class ChunkEntry : CmapSubtable.CmapSubtableBase
	{
		/// <summary>
		/// The slice length is read from offset + 4 of the source, so the slice spans exactly the
		/// length the subtable declares. A null source passes null to the base.
		/// </summary>
		internal ChunkEntry(BigEndianWriter source, int offset, FontLoadOptions options) : base(source == null ? null : (BigEndianWriter) source.Slice(offset, source.ReadUInt32(offset + 4)), CmapFormat.
																												   Format10,
												options)
		{
		}

		internal ChunkEntry(ByteSource source, int offset, FontLoadOptions options)
			: base(source == null
					   ? null
					   : (ByteSource) source.Slice(offset, source.ReadUInt32(offset + 4)), CmapFormat.Format10, options)
		{
		}
	}

	private sealed class ChunkEnumerator : EnumeratorBase<int>
	{
		private int position;
		private ChunkTable table;

		public ChunkEnumerator(ChunkTable owner)
		{
			table = owner;
			// Enumeration starts at the first mapped code, not at zero.
			position = owner.firstCode;
		}
	}
}

/// <summary>
/// Base of the content tree. Each node owns a header collection created for itself and keeps a
/// name, empty by default, and an optional parent.
/// </summary>
[TypeConverter(typeof(ExpandableObjectConverter))]
internal abstract class ContentNode
{
	private HeaderCollection context;
	private ContentNode parent;

	[TableLoad(true)]
	public abstract void Render(ElementVisitor visitor);

	private string name = string.Empty;

	protected ContentNode()
	{
		context = new HeaderCollection(this);
	}

	public string GetName()
	{
		return name;
	}

	public void SetName(string value)
	{
		name = value;
	}

	public ContentNode GetParent()
	{
		return parent;
	}

	public void SetParent(ContentNode value)
	{
		parent = value;
	}

	public HeaderCollection GetContext()
	{
		return context;
	}
}

/// <summary>
/// Collects two jagged arrays from a flat stream of numbers. In each block the first value is the
/// row count. Every later value is stored as its absolute value, and a negative value ends the
/// current row.
/// </summary>
internal sealed class JaggedArrayReader
{
	private bool collecting;
	private double[][] rows;
	private double[][] secondRows;
	private int rowsLeft;
	private int secondRowsLeft;
	private int column;

	public JaggedArrayReader()
	{
		collecting = false;
	}

	public bool IsCollecting()
	{
		return collecting;
	}

	public double[][] GetSecondRows()
	{
		return secondRows;
	}

	public double[][] GetRows()
	{
		return rows;
	}

	public void BeginCollect()
	{
		collecting = true;
		rows = null;
		secondRows = null;
	}

	public void EndCollect()
	{
		collecting = false;
	}

	public void AddValue(double value)
	{
		double current = value;
		if (rows == null)
		{
			// The first value is taken as the row count and stored in no row. For example, 2
			// allocates two rows.
			rowsLeft = ((int) current);
			rows = new double[rowsLeft][];
			return;
		}

		if (rowsLeft > 0)
		{
			// Rows fill from the front: rows.Length - rowsLeft is the index of the row being
			// filled.
			rows[rows.Length - rowsLeft][column] = System.Math.Abs(current);
			// A negative sign marks the last value of a row, so the sign is consumed here and only
			// the magnitude is kept.
			if (current < 0d)
			{
				rowsLeft--;
				column = 0;
			}
		}
		else
		{
			// Once the first block's rows are used up, the next value is the row count of the
			// second block.
			if (secondRows == null)
			{
				secondRowsLeft = ((int) current);
				secondRows = new double[secondRowsLeft][];
				return;
			}

			if (secondRowsLeft > 0)
			{
				secondRows[secondRows.Length - secondRowsLeft][column] = System.Math.Abs(current);
				if (current < 0d)
				{
					secondRowsLeft--;
					column = 0;
				}
			}
		}
	}
}

/// <summary>
/// Table of glyph codes plus custom names. Codes from 258 to 32767 refer to names stored after the
/// code list, at index code - 258. Only kind 131072 carries codes and names; 65536 and 196608 have
/// a header only; any other kind throws.
/// </summary>
internal sealed class LzwCodeTable : FontOptions
{
	internal int kind;
	internal int version;
	internal short flags;
	internal short reserved;
	internal int sourceOffset;
	internal int currentBits;
	internal int splitCount;
	internal int matchCount;
	internal int runLength;
	internal int codeCount;
	internal int[] codes;
	internal System.Collections.Generic.List<string> strings;
	internal LzwCodeTable(FontReader reader)
	{
		kind = reader.ReadInt32();
		version = reader.ReadInt32();
		flags = reader.ReadInt16();
		reserved = reader.ReadInt16();
		sourceOffset = reader.ReadInt32();
		currentBits = reader.ReadInt32();
		splitCount = reader.ReadInt32();
		matchCount = reader.ReadInt32();
		runLength = reader.ReadInt32();
		switch (kind)
		{
			case 131072:

				codeCount = reader.ReadUInt16();
				codes = new int[codeCount];
				int maxIndex = 0;
				for (int index = 0; index < codes.Length; index++)
				{
					ushort code = reader.ReadUInt16();
					codes[index] = code;
					// Only codes up to 32767 can point into the name list, so larger values do not
					// affect how many names follow.
					if (code <= 32767)
					{
						maxIndex = System.Math.Max((int) code, maxIndex);
					}
				}

				// The number of names is the highest name code minus 258, plus one. For example, a
				// highest code of 260 means three names; if all codes are below 258 the count is
				// clamped to zero.
				int stringCount = maxIndex - 258 + 1;
				stringCount = stringCount < 0 ? 0 : stringCount;
				strings = new System.Collections.Generic.List<string>(stringCount);
				for (int stringIndex = 0; stringIndex < stringCount; stringIndex++)
				{
					strings.Add(ReadString(reader));
				}

				return;
			case 65536:
			case 196608:
				return;
			default:
				throw new System.InvalidOperationException(StringTable.Lookup(-823227687));
		}
	}

	/// <summary>
	/// Writes the fields in the same order and widths the constructor reads them, so a saved table
	/// reads back identically.
	/// </summary>
	internal override void Save(FontWriter writer)
	{
		writer.Write(kind);
		writer.Write(version);
		writer.WriteUInt16(flags);
		writer.WriteUInt16(reserved);
		writer.Write(sourceOffset);
		writer.Write(currentBits);
		writer.Write(splitCount);
		writer.Write(matchCount);
		writer.Write(runLength);
		switch (kind)
		{
			case 131072:

				writer.WriteUInt16(codeCount);
				int[] codeArray = codes;
				for (int index = 0; index < codeArray.Length; index++)
				{
					int code = codeArray[index];
					writer.WriteUInt16(code);
				}

				for (int stringIndex = 0; stringIndex < strings.Count; stringIndex++)
				{
					WriteString(strings[stringIndex], writer);
				}

				return;
			case 65536:
			case 196608:
				return;
			default:
				throw new System.InvalidOperationException(StringTable.Lookup(-823227687));
		}
	}

	/// <summary>
	/// Clears the four statistics fields and, for kind 131072, rebuilds the codes for a new index
	/// order. The other two known kinds only clear the fields.
	/// </summary>
	internal void ResetAndRemap(System.Collections.Generic.SortedList<int, int> mapping)
	{
		currentBits = 0;
		splitCount = 0;
		matchCount = 0;
		runLength = 0;
		switch (kind)
		{
			case 131072:
				RemapCodes(mapping);
				return;
			case 65536:
			case 196608:
				return;
			default:
				throw new System.InvalidOperationException(StringTable.Lookup(-823227687));
		}
	}

	/// <summary>
	/// mapping sends old index to new index, and only mapped entries survive. Names are renumbered
	/// from 258 in key order, so names of dropped entries are removed. For example, if only one
	/// kept code points at a name, that name becomes code 258.
	/// </summary>
	private void RemapCodes(System.Collections.Generic.SortedList<int, int> mapping)
	{
		int index;
		int code;
		int[] newCodes = new int[mapping.Count];
		System.Collections.Generic.List<string> newStrings = new System.Collections.Generic.List<string>();
		for (index = 0; index < mapping.Count; index++)
		{
			int newIndex;
			int oldIndex = mapping.Keys[index];
			newIndex = mapping.Values[index];
			code = codes[oldIndex];
			// Codes below 258 or above 32767 are copied unchanged because they do not refer to the
			// name list.
			if (code < 258 || code > 32767)
			{
				newCodes[newIndex] = (ushort) code;
			}
			else
			{
				string text = strings[code - 258];
				newStrings.Add(text);
				int stringIndex = newStrings.Count - 1;
				newCodes[newIndex] = (ushort) (stringIndex + 258);
			}
		}

		codeCount = (ushort) mapping.Count;
		codes = newCodes;
		strings = newStrings;
	}

	/// <summary>
	/// Each name is a one-byte length followed by that many ASCII bytes.
	/// </summary>
	private static string ReadString(FontReader reader)
	{
		int length = reader.ReadByte();
		byte[] bytes = reader.ReadBytes(length);
		return System.Text.Encoding.ASCII.GetString(bytes);
	}

	private static void WriteString(string text, FontWriter writer)
	{
		// The length must fit in the single length byte written below, so anything over 255
		// characters is rejected.
		if (text.Length > 255)
		{
			throw new System.InvalidOperationException(StringTable.
														   Lookup(-823227662));
		}

		byte[] bytes = System.Text.Encoding.ASCII.GetBytes(text);
		writer.Write((byte) bytes.Length);
		writer.Write(bytes, 0, bytes.Length);
	}
}

internal struct TransformTuple
{
	public TagSignature owner;

	public UInt32 rank;

	public UInt32 size;

	public override string ToString()
	{
		StringBuilder output = new StringBuilder();
		output.AppendFormat(StringTable.Lookup(-823324798), owner);
		output.AppendFormat(StringTable.Lookup(-823324763), rank);
		output.AppendFormat(StringTable.Lookup(-823325610), size);
		return output.ToString();
	}
}

/// <summary>
/// Maps keys to whole lines from a bundled text resource, which is loaded once and shared by all
/// instances.
/// </summary>
internal sealed class TextResources : IStringMapper
{
	private static readonly System.Object syncRoot = new System.Object();

	private static System.Collections.Generic.Dictionary<string, string> map;

	public TextResources()
	{
	}

	[PortingNote]
	public string Map(string key)
	{
		string value;
		// A missing key leaves value null, so callers get null rather than an exception.
		GetMap().TryGetValue(key, out value);
		return value;
	}

	private static System.Collections.Generic.Dictionary<string, string> LoadMap()
	{
		using (System.IO.Stream stream = ResourceLoader.OpenStream(StringTable.Lookup(-823300620), StringTable.Lookup(-823316268), System.Reflection.Assembly.GetExecutingAssembly()))
		{
			using (System.IO.StreamReader reader = new System.IO.StreamReader(stream))
			{
				System.Collections.Generic.Dictionary<string, string> result =
					new System.Collections.Generic.
						Dictionary<string, string>(190);
				// The first two lines are header lines and carry no entries.
				SkipHeader(reader);
				string line;
				while ((line = reader.ReadLine()) != null)
				{
					// A line with the end marker stops reading, so anything after it is ignored.
					if (line.StartsWith(StringTable.Lookup(-823300727)))
					{
						break;
					}

					string key = ExtractKey(line);
					// The full line is stored as the value. A key that appears twice makes Add
					// throw.
					result.Add(key, line);
				}

				return result;
			}
		}
	}

	/// <summary>
	/// The key is the text between the first occurrences of two delimiter strings, with both
	/// delimiters excluded.
	/// </summary>
	private static string ExtractKey(string line)
	{
		int start = line.IndexOf(StringTable.Lookup(-823300690));
		int end = line.IndexOf(StringTable.Lookup(-823300698));
		return line.Substring(start + 1, end - start - 1);
	}

	private static void SkipHeader(System.IO.StreamReader reader)
	{
		reader.ReadLine();
		reader.ReadLine();
	}

	private static System.Collections.Generic.Dictionary<string, string> GetMap()
	{
		// Double-checked lock: the map is built at most once even with concurrent first calls, and
		// later calls take no lock.
		if (map == null)
		{
			lock (syncRoot)
			{
				if (map == null)
				{
					map = LoadMap();
				}
			}
		}

		return map;
	}
}
