/// <summary>
/// Pairs a byte buffer with a four-part CompositeKey, exposing the key's parts through
/// position-style accessors. GetText passes the buffer and the key's group and layer values to
/// NameTableLookup.ReadText, and Describe wraps that text and the key in looked-up strings.
/// Equality checks key, Tag and buffer, and both operators route through object.Equals to the
/// overridden Equals.
/// </summary>
internal class TextSegment
{
	internal CompositeKey Range;

	protected int Tag;

	protected byte[] Data;

	protected TextSegment()
	{
	}

	protected TextSegment(CompositeKey range, byte[] data)
	{
		Range = range;
		Data = data;
	}

	internal TextSegment(int group, int layer, int slot, int index, byte[] data)
		: this(new CompositeKey(group, layer, slot, index), data)
	{
	}

	internal CompositeKey GetRange()
	{
		return Range;
	}

	public int StartIndex()
	{
		return Range.GetGroup();
	}

	public int EndIndex()
	{
		return Range.GetLayer();
	}

	public int LineNumber()
	{
		return Range.GetSlot();
	}

	public int ColumnNumber()
	{
		return Range.GetIndex();
	}

	public byte[] GetData()
	{
		return Data;
	}

	public string GetText()
	{
		return NameTableLookup.ReadText(Data, StartIndex(), EndIndex());
	}

	public string Describe()
	{
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
		stringBuilder.Append('[');
		stringBuilder.Append(Range);
		stringBuilder.Append(StringTable.Lookup(-823328547));
		stringBuilder.Append(GetText());
		stringBuilder.Append(StringTable.Lookup(-823328553));
		return stringBuilder.ToString();
	}

	public bool SameAs(TextSegment other)
	{
		// Casting to object keeps this null check off the overloaded == operator, which would call
		// back into Equals and recurse.
		if ((object)other == null)
		{
			return false;
		}
		if ((object)this == (object)other)
		{
			return true;
		}
		// object.Equals on two arrays compares the array instances, so equal bytes held in
		// separate arrays do not match.
		return object.Equals(other.Range, Range) && other.Tag == Tag && object.Equals(other.Data, Data);
	}

	public override bool Equals(object obj)
	{
		return SameAs(obj as TextSegment);
	}

	public override int GetHashCode()
	{
		int num = Range.GetHashCode();
		for (int i = 0; i < Data.Length; i += 4)
		{
			for (int j = 0; j < 4 && j + i < Data.Length; j++)
			{
				num |= Data[j] << j * 8;
			}
		}
		return num;
	}

	public static bool operator ==(TextSegment left, TextSegment right)
	{
		return object.Equals(left, right);
	}

	public static bool operator !=(TextSegment left, TextSegment right)
	{
		return !object.Equals(left, right);
	}
}
