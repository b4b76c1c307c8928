using System;

internal sealed class DoubleValue : AtomBase
{
	private double number;

	public DoubleValue()
	{
	}

	public double GetNumber()
	{
		return this.number;
	}

	public void SetNumber(double value)
	{
		this.number = value;
	}

	public override object GetBoxedValue()
	{
		return (object) this.GetNumber();
	}

	public override void SetBoxedValue(object value)
	{
		this.SetNumber(Convert.ToDouble(value));
	}

	public override AtomBase Clone()
	{
		DoubleValue copy = new DoubleValue();
		copy.SetNumber(this.number);
		copy.SetName(this.GetName());
		return copy;
	}

	public override int GetKind()
	{
		return 12;
	}

	public override AtomBase CopyFrom(AtomBase source)
	{
		// The name is copied before the kind is checked, so an unknown kind throws
		// ArgumentOutOfRangeException after the name has already changed.
		this.SetName(source.GetName());
		switch (source.GetKind())
		{
		case 12:
			this.SetNumber(((DoubleValue) source).GetNumber());
			break;
		case 21:
			this.SetNumber((double) ((IntegerAtom) source).GetValue());
			break;
		case 10:
			this.SetNumber((double) ((BoolAtom) source).GetValue());
			break;
		case 13:
			this.SetNumber((double) ((Int16Value) source).GetValue());
			break;
		case 8:
			this.SetNumber((double) ((IntegerValue) source).GetValue());
			break;
		case 7:
			this.SetNumber((double) ((DecimalValue) source).GetValue());
			break;
		case 4:
			this.SetNumber((double) ((ByteValue) source).GetValue());
			break;
		case 20:
			this.SetNumber((double) ((CharValue) source).GetValue());
			break;
		case 2:
			this.SetNumber((double) ((ShortAtom) source).GetValue());
			break;
		case 11:
			this.SetNumber((double) ((DateAtom) source).GetValue());
			break;
		case 5:
			this.SetNumber((double) ((SizeAtom) source).GetValue());
			break;
		default:
			throw new ArgumentOutOfRangeException();
		}
		return this;
	}
}
