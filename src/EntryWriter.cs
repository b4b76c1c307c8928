/*
 * Queues placement descriptors, each given the next id from 1 up. On WriteContent it writes them
 * in the order added, between the stream id and a terminator, all inside one block closed as an
 * entry block.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Aspose.Xps;

internal sealed class EntryWriter : ContentWriter2
{
	private short streamId;

	/// <summary>
	/// Counter shared by both AddEntry overloads. It is never reset, so a second WriteContent
	/// writes the same ids again.
	/// </summary>
	private short nextId = 1;

	private List<Descriptor> entries = new List<Descriptor>();

	public EntryWriter(PackageContext context, short streamId)
		: base(context)
	{
		this.streamId = streamId;
	}

	public void AddEntry(short kind, AffineMatrix2 transform, string name)
	{
		AddEntry(kind, transform, name, false);
	}

	public void AddEntry(short kind, AffineMatrix2 transform, string name, bool flag)
	{
		Descriptor item = new Descriptor(kind, transform, nextId++, name, flag);
		entries.Add(item);
	}

	public void WriteContent()
	{
		LengthPrefixWriter block = new LengthPrefixWriter(Context());
		block.BeginBlock();
		this.Output().WriteValue(streamId);
		this.Output().WriteValue(1);
		ObjectWriter writer = new ObjectWriter(Context());
		foreach (Descriptor item in entries)
		{
			writer.WritePlaceObject(item);
		}
		this.Output().Write(DataChunk.Terminator, 0);
		this.Output().Write(DataChunk.None, 0);
		block.EndBlock(DataChunk.EntryBlock);
	}

	public short GetStreamId()
	{
		return streamId;
	}
}
