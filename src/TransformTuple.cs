/*
 * Holds a tag signature with a rank and a size, and renders the three as one line of text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Xml;
using Aspose.Xps.XpsModel;

internal struct TransformTuple
{
	public TagSignature owner;

	public UInt32 rank;

	public UInt32 size;

	public override string ToString()
	{
		StringBuilder output = new StringBuilder();
		// Each field goes through its own looked-up format string, in owner, rank, size order.
		output.AppendFormat(StringTable.Lookup(-823324798), owner);
		output.AppendFormat(StringTable.Lookup(-823324763), rank);
		output.AppendFormat(StringTable.Lookup(-823325610), size);
		return output.ToString();
	}
}
