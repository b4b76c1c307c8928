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
