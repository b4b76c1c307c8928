/*
 * Loads a line-based text resource from the assembly once, keys each line by a substring taken
 * from it, and answers lookups from the cached table.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Xml;
using Aspose.Xps.XpsModel;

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
		// A missing key leaves value null, so Map returns null.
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
				// The first two lines are a header and are not stored.
				SkipHeader(reader);
				string line;
				while ((line = reader.ReadLine()) != null)
				{
					// A line starting with this marker ends the table.
					if (line.StartsWith(StringTable.Lookup(-823300727)))
					{
						break;
					}

					string key = ExtractKey(line);
					// The whole line is stored under its key; a repeated key makes Add throw.
					result.Add(key, line);
				}

				return result;
			}
		}
	}

	private static string ExtractKey(string line)
	{
		int start = line.IndexOf(StringTable.Lookup(-823300690));
		int end = line.IndexOf(StringTable.Lookup(-823300698));
		// The key is the text strictly between the first occurrences of the two marker strings.
		return line.Substring(start + 1, end - start - 1);
	}

	private static void SkipHeader(System.IO.StreamReader reader)
	{
		reader.ReadLine();
		reader.ReadLine();
	}

	private static System.Collections.Generic.Dictionary<string, string> GetMap()
	{
		// Double-checked locking loads the table once across threads; the inner check stops a
		// thread that waited on the lock from loading it again.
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
