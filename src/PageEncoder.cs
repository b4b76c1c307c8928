using System.IO;

internal sealed class PageEncoder
{
	/// <summary>
	/// Initializes a new instance of the <see cref="PageEncoder"/> class.
	/// </summary>
	public PageEncoder() { }

	/// <summary>
	/// Encodes every row of the specified <see cref="RowData"/> with the specified <see cref="MetricsRecord"/>.
	/// </summary>
	/// <param name="record">The source record.</param>
	/// <param name="rows">The rows to encode.</param>
	/// <returns>The encoded data.</returns>
	public byte[] EncodePages(MetricsRecord record, RowData rows)
	{
		// One encoded byte array is collected per row.
		CffIndexBuilder items = new CffIndexBuilder(rows.GetOffsetSize());
		int i;
		for (i = 0; i < rows.GetCount(); i++)
		{
			int index, i2;
			rows.GetItemRange(i, out index, out i2);
			Type1CharStringProcessor generator = new Type1CharStringProcessor();
			// A fresh generator and builder per row keeps output from one row out of the next.
			bay builder = new bay(generator, new ct(), true);
			builder.lhu(record);
			generator.mwl((IGlyphCommand)builder);
			generator.haq(new GlyphRange(rows.GetData(), index, i2));
			// The buffer is rewound and closed before ToArray. A MemoryStream still returns its
			// contents after Close.
			builder.hec().Seek(0, SeekOrigin.Begin);
			builder.hec().Close();
			items.AddItem(builder.hec().ToArray());
		}

		byte[] result;
		using (MemoryStream stream = new MemoryStream())
		{
			// All rows are written as one record starting at index 0.
			new RecordWriter(new BigEndianWriter2(stream)).WriteRecord(items.Build(), 0);
			stream.Close();
			result = stream.ToArray();
		}
		return result;
	}
}
