/*
 * Atom holding a 16-bit signed value, reported as kind 13. Values arrive through SetValue, through
 * SetBoxedValue from a boxed number, or through CopyFrom from another atom selected by its kind.
 */
using System;

/// <summary>
/// 16-bit signed integer dat anotation.
/// </summary>
internal sealed class Int16Value : AtomBase
{
    private short m_Value;

    public short GetValue()
    {
        return m_Value;
    }

    public void SetValue(short paramValue)
    {
        m_Value = paramValue;
    }

    public override object GetBoxedValue()
    {
        return GetValue();
    }

    /// <summary>
    /// Integer and floating-point boxes are cast. In the default unchecked context this keeps only
    /// the low 16 bits of an integer (int 70000 becomes 4464) and truncates floats toward zero.
    /// Other types go through Convert.ToInt16, which throws on values outside the range of short.
    /// </summary>
    public override void SetBoxedValue(object paramValue)
    {
        if (paramValue is int)
        {
            this.SetValue((short)(int)paramValue);
        }
        else if (paramValue is long)
        {
            this.SetValue((short)(long)paramValue);
        }
        else if (paramValue is ushort)
        {
            this.SetValue((short)(ushort)paramValue);
        }
        else if (paramValue is uint)
        {
            this.SetValue((short)(uint)paramValue);
        }
        else if (paramValue is ulong)
        {
            this.SetValue((short)(ulong)paramValue);
        }
        else if (paramValue is float)
        {
            this.SetValue((short)(float)paramValue);
        }
        else if (paramValue is double)
        {
            this.SetValue((short)(double)paramValue);
        }
        else
        {
            this.SetValue(Convert.ToInt16(paramValue));
        }
    }

    /// <summary>
    /// Returns a new atom with the same value and name, so later SetValue calls on either one do
    /// not affect the other.
    /// </summary>
    public override AtomBase Clone()
    {
        Int16Value datum = new Int16Value();
        datum.SetValue(m_Value);
        datum.SetName(this.GetName());
        return datum;
    }

    public override int GetKind()
    {
        return 13;
    }

    /// <summary>
    /// The name is copied before the kind is checked. A source of an unsupported kind, such as 1,
    /// therefore still renames this atom before ArgumentOutOfRangeException is thrown. Kinds 22 and
    /// 5 go through Convert.ToInt16, which throws on out-of-range values; the other kinds use
    /// casts.
    /// </summary>
    public override AtomBase CopyFrom(AtomBase paramSrc)
    {
        this.SetName(paramSrc.GetName());

        switch (paramSrc.GetKind())
        {
            case 19:
                this.SetValue(Convert.ToByte(((BooleanValue)paramSrc).GetValue()));
                break;
            case 10:
                this.SetValue((short)((BoolAtom)paramSrc).GetValue());
                break;
            case 4:
                this.SetValue((short)((ByteValue)paramSrc).GetValue());
                break;
            case 13:
                this.SetValue(((Int16Value)paramSrc).GetValue());
                break;
            case 8:
                this.SetValue((short)((IntegerValue)paramSrc).GetValue());
                break;
            case 7:
                this.SetValue((short)((DecimalValue)paramSrc).GetValue());
                break;
            case 22:
                this.SetValue(Convert.ToInt16(((FloatValue)paramSrc).GetValue()));
                break;
            case 20:
                this.SetValue((short)((CharValue)paramSrc).GetValue());
                break;
            case 2:
                this.SetValue((short)((ShortAtom)paramSrc).GetValue());
                break;
            case 11:
                this.SetValue((short)((DateAtom)paramSrc).GetValue());
                break;
            case 12:
                this.SetValue((short)((DoubleValue)paramSrc).GetNumber());
                break;
            case 21:
                this.SetValue((short)((IntegerAtom)paramSrc).GetValue());
                break;
            case 15:
                this.SetValue((short)(int)((NativeIntValue)paramSrc).Value());
                break;
            case 5:
                this.SetValue(Convert.ToInt16(((SizeAtom)paramSrc).GetValue()));
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }

        return this;
    }
}
