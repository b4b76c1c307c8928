/*
 * Serializes a ContentNode tree through CodecWriter and rebuilds a tree by feeding an XmlLoader
 * into a ContentBuilder. The handler set through Handler becomes the loader's error log during
 * Read; Write does not use it.
 */
using System;
using System.IO;

/// <summary>
/// Writes content nodes to a stream and reads them back.
/// </summary>
internal sealed class DocumentSerializer
{
	private ITextSetter _Handler;

	public DocumentSerializer() { }

	public ITextSetter Handler()
	{
		return _Handler;
	}

	public void Handler(ITextSetter handler)
	{
		_Handler = handler;
	}

	public void Write(Stream stream, ContentNode node)
	{
		Write(stream, node, false);
	}

	/// <summary>
	/// A null stream or node throws ArgumentNullException before anything is written. formatted is
	/// applied to the writer before the tree is written.
	/// </summary>
	public void Write(Stream stream, ContentNode node, bool formatted)
	{
		if (stream == null)
		{
			throw new ArgumentNullException(StringTable.Lookup(-823229544));
		}
		if (node == null)
		{
			throw new ArgumentNullException(StringTable.Lookup(-823229555));
		}
		CodecWriter writer = new CodecWriter(stream);
		writer.SetFormatted(formatted);
		writer.Writer().WriteTree(node);
	}

	public ContentNode Read(Stream stream)
	{
		if (stream == null)
		{
			throw new ArgumentNullException(StringTable.Lookup(-823229562));
		}
		// The builder is disposed only after its result is taken, so the tree is read out while
		// the builder is still open.
		using (ContentBuilder builder = new ContentBuilder(new ContentReader()))
		{
			XmlLoader loader = new XmlLoader();
			loader.SetErrorLog(_Handler);
			loader.SetHandler(builder);
			loader.LoadFromStream(stream);
			return builder.GetResult();
		}
	}
}
