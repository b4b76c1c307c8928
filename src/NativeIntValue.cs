/*
 * Atom holding a native-sized integer under kind code 15. Clone copies the value and the name. The
 * boxed setter unboxes directly, so a boxed value that is not exactly nint throws
 * InvalidCastException. CopyFrom takes the source's name, then converts its value by the source's
 * kind code, casting the source to the class that code selects.
 */
using System;

internal sealed class NativeIntValue : AtomBase
{
    private nint value;
    public NativeIntValue()
    {
    }
    public nint Value()
    {
        return this.value;
    }
    public void Value(nint a)
    {
        this.value = a;
    }
    public override AtomBase Clone()
    {
        NativeIntValue item = new NativeIntValue();
        item.Value(this.value);
        item.SetName(this.GetName());
        return item;
    }
    public override object GetBoxedValue()
    {
        return this.Value();
    }
    public override void SetBoxedValue(object value)
    {
        this.Value((nint)value);
    }
    public override int GetKind()
    {
        return 15;
    }
    /// <summary>
    /// The name is copied before the switch, so an unknown kind throws ArgumentOutOfRangeException
    /// after this atom has already been renamed.
    /// </summary>
    public override AtomBase CopyFrom(AtomBase source)
    {
        this.SetName(source.GetName());
        switch (source.GetKind())
        {
            case 15:
                this.Value(((NativeIntValue)source).Value());
                break;
            case 10:
                this.Value((nint)(int)((BoolAtom)source).GetValue());
                break;
            case 13:
                this.Value((nint)(int)((Int16Value)source).GetValue());
                break;
            case 8:
                this.Value((nint)((IntegerValue)source).GetValue());
                break;
            case 4:
                this.Value((nint)(int)((ByteValue)source).GetValue());
                break;
            case 20:
                this.Value((nint)(int)((CharValue)source).GetValue());
                break;
            case 2:
                // In a 32-bit process nint is 32 bits wide, so long sources lose their upper bits
                // here in an unchecked context.
                this.Value((nint)(long)((ShortAtom)source).GetValue());
                break;
            case 7:
                this.Value((nint)((DecimalValue)source).GetValue());
                break;
            case 11:
                this.Value((nint)(long)((DateAtom)source).GetValue());
                break;
            case 5:
                this.Value((nint)((SizeAtom)source).GetValue());
                break;
            case 21:
                this.Value((nint)(long)((IntegerAtom)source).GetValue());
                break;
            case 22:
                // Convert.ToInt64 rounds a fractional value to the nearest whole number (2.7 gives
                // 3), whereas kind 12's long cast truncates it (2.7 gives 2). new IntPtr(long)
                // throws OverflowException when the value does not fit a 32-bit process.
                this.Value(new IntPtr(System.Convert.ToInt64(((FloatValue)source).GetValue())));
                break;
            case 12:
                this.Value((nint)(long)((DoubleValue)source).GetNumber());
                break;
            case 17:
                this.Value(((NativeHandleValue)source).GetValue());
                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
        return this;
    }
}
