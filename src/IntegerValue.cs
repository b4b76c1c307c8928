/*
 * Integer atom of kind 8 that converts boxed numbers and other atoms into its int value.
 * SetBoxedValue uses explicit casts for a few numeric types and Convert.ToInt32 for the rest, so
 * whether an out-of-range value wraps, truncates or throws depends on the path taken. CopyFrom
 * selects the source's concrete type from its kind code.
 */
using System;

internal sealed class IntegerValue : AtomBase
{
    private int value;

    public int GetValue()
    {
        return value;
    }

    public void SetValue(int newValue)
    {
        value = newValue;
    }

    public override object GetBoxedValue()
    {
        return GetValue();
    }

    public override void SetBoxedValue(object boxed)
    {
        // These casts run unchecked unless the build enables checking: a long or ulong keeps only
        // its low 32 bits, and uint 4294967295 becomes -1.
        if (boxed is long)
        {
            SetValue((int)(long)boxed);
            return;
        }

        if (boxed is ushort)
        {
            SetValue((int)(ushort)boxed);
            return;
        }

        if (boxed is uint)
        {
            SetValue((int)(uint)boxed);
            return;
        }

        if (boxed is ulong)
        {
            SetValue((int)(ulong)boxed);
            return;
        }

        // Floating values truncate toward zero, so 2.9 gives 2 and -2.9 gives -2.
        if (boxed is float)
        {
            SetValue((int)(float)boxed);
            return;
        }

        if (boxed is double)
        {
            SetValue((int)(double)boxed);
            return;
        }

        // Other types, including strings and int itself, go through Convert.ToInt32, which throws
        // on unconvertible or out-of-range values.
        SetValue(Convert.ToInt32(boxed));
    }

    public override AtomBase Clone()
    {
        IntegerValue copy = new IntegerValue();
        copy.SetValue(value);
        copy.SetName(GetName());
        return copy;
    }

    public override int GetKind()
    {
        return 8;
    }

    public override AtomBase CopyFrom(AtomBase source)
    {
        // The name is copied before the kind switch, so an unsupported kind still overwrites the
        // name before the exception.
        SetName(source.GetName());
        switch (source.GetKind())
        {
            // Convert.ToByte turns the bool into 1 or 0.
            case 19:
                SetValue(Convert.ToByte(((BooleanValue)source).GetValue()));
                break;
            case 10:
                SetValue((int)((BoolAtom)source).GetValue());
                break;
            case 13:
                SetValue((int)((Int16Value)source).GetValue());
                break;
            case 8:
                SetValue(((IntegerValue)source).GetValue());
                break;
            case 4:
                SetValue((int)((ByteValue)source).GetValue());
                break;
            case 20:
                SetValue((int)((CharValue)source).GetValue());
                break;
            case 7:
                SetValue(Convert.ToInt32(((DecimalValue)source).GetValue()));
                break;
            case 22:
                SetValue(Convert.ToInt32((object)((FloatValue)(object)source).GetValue()));
                break;
            case 5:
                SetValue(Convert.ToInt32(((SizeAtom)source).GetValue()));
                break;
            case 15:
                SetValue((int)((NativeIntValue)source).Value());
                break;
            case 18:
                SetValue((int)(uint)((NativeUIntValue)(object)source).GetValue());
                break;
            case 21:
                SetValue((int)((IntegerAtom)source).GetValue());
                break;
            case 12:
                SetValue((int)((DoubleValue)source).GetNumber());
                break;
            case 11:
                SetValue((int)((DateAtom)source).GetValue());
                break;
            case 2:
                SetValue((int)((ShortAtom)source).GetValue());
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }

        return this;
    }
}
