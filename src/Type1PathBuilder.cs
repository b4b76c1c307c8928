using System.Collections.Generic;

/// <summary>
/// Draws the outline of a glyph of a Type 1 font from the operators of its charstring. The
/// processor reading the charstring pushes the operands and hands each operator name here; this
/// builder takes its operands from the processor's stack, moves the pen and adds the outline items
/// to the glyph. Subroutines run through the same processor; flex and hint replacement come in as
/// the other-subroutine calls the format defines.
/// </summary>
internal sealed class Type1PathBuilder : IGlyphCommand
{
    private static CharacterNameMap standardEncoding;
    private static readonly object standardEncodingLock = new object();

    private readonly Type1CharStringProcessor processor;
    private readonly FontSource font;
    private readonly LayerItem glyph;
    private readonly GlyphPenState pen;
    /// <summary>
    /// Values that other-subroutine calls leave to be taken back (escape 17), the last one on top.
    /// </summary>
    private readonly Stack<double> results = new Stack<double>();
    /// <summary>
    /// The points a flex collects: the reference point, then the control and end points of its two
    /// curves, all absolute.
    /// </summary>
    private readonly List<double[]> flexPoints = new List<double[]>();
    private bool inFlex;
    private double flexX;
    private double flexY;
    /// <summary>
    /// The side bearing point, where the first move starts from.
    /// </summary>
    private double originX;
    private double originY;
    private bool finished;

    public Type1PathBuilder(Type1CharStringProcessor processor, FontSource font, LayerItem glyph)
    {
        this.processor = processor;
        this.font = font;
        this.glyph = glyph;
        pen = new GlyphPenState(glyph);
    }

    /// <summary>
    /// The pen, which also keeps the advance width of the glyph.
    /// </summary>
    public GlyphPenState GetPen()
    {
        return pen;
    }

    private CharStringOperandStack Stack()
    {
        return processor.Resources;
    }

    public void Append(string text)
    {
        // Operators after the glyph's end or an accented character draw nothing.
        if (finished)
        {
            return;
        }
        CharStringOperandStack stack = Stack();
        if (text == StringTable.Lookup(-823271738))
        {
            // Operator 13: side bearing x and width.
            SetOrigin(stack[0], 0d);
            pen.SetAdvanceWidth(stack[1]);
            stack.Clear();
        }
        else if (text == StringTable.Lookup(-823271807))
        {
            // Escape 7: side bearing point and width vector.
            SetOrigin(stack[0], stack[1]);
            pen.SetAdvanceWidth(stack[2]);
            stack.Clear();
        }
        else if (text == StringTable.Lookup(-823270977))
        {
            MoveBy(stack[0], stack[1]);
            stack.Clear();
        }
        else if (text == StringTable.Lookup(-823270995))
        {
            MoveBy(stack[0], 0d);
            stack.Clear();
        }
        else if (text == StringTable.Lookup(-823271143))
        {
            MoveBy(0d, stack[0]);
            stack.Clear();
        }
        else if (text == StringTable.Lookup(-823271153))
        {
            pen.LineBy(stack[0], stack[1]);
            stack.Clear();
        }
        else if (text == StringTable.Lookup(-823271107))
        {
            pen.LineBy(stack[0], 0d);
            stack.Clear();
        }
        else if (text == StringTable.Lookup(-823271117))
        {
            pen.LineBy(0d, stack[0]);
            stack.Clear();
        }
        else if (text == StringTable.Lookup(-823271135))
        {
            pen.CurveBy(stack[0], stack[1], stack[2], stack[3], stack[4], stack[5]);
            stack.Clear();
        }
        else if (text == StringTable.Lookup(-823269885))
        {
            // Operator 30: a curve that starts vertical and ends horizontal.
            pen.CurveBy(0d, stack[0], stack[1], stack[2], stack[3], 0d);
            stack.Clear();
        }
        else if (text == StringTable.Lookup(-823269837))
        {
            // Operator 31: a curve that starts horizontal and ends vertical.
            pen.CurveBy(stack[0], 0d, stack[1], stack[2], 0d, stack[3]);
            stack.Clear();
        }
        else if (text == StringTable.Lookup(-823271722))
        {
            pen.Close();
            stack.Clear();
        }
        else if (text == StringTable.Lookup(-823270923))
        {
            pen.Close();
            finished = true;
            stack.Clear();
        }
        else if (text == StringTable.Lookup(-823271796))
        {
            Seac();
        }
        else if (text == StringTable.Lookup(-823270959))
        {
            CallSubroutine((int)stack.Pop());
        }
        else if (text == StringTable.Lookup(-823270970))
        {
            // Operator 11: the subroutine's processor run ends with its bytes.
        }
        else if (text == StringTable.Lookup(-823269660))
        {
            double divisor = stack.Pop();
            double dividend = stack.Pop();
            stack.Push(dividend / divisor);
        }
        else if (text == StringTable.Lookup(-823271749))
        {
            CallOtherSubroutine();
        }
        else if (text == StringTable.Lookup(-823271769))
        {
            // Escape 17: takes a value an other-subroutine call left.
            stack.Push(results.Count > 0 ? results.Pop() : 0d);
        }
        else if (text == StringTable.Lookup(-823271591))
        {
            // Escape 33 follows a flex, which has already left the pen at the point given.
            stack.Clear();
        }
        else
        {
            // Hints and unknown operators draw nothing.
            stack.Clear();
        }
    }

    private void SetOrigin(double x, double y)
    {
        originX = x;
        originY = y;
    }

    /// <summary>
    /// The first move starts from the side bearing point; inside a flex, moves only collect points.
    /// </summary>
    private void MoveBy(double dx, double dy)
    {
        if (inFlex)
        {
            flexX += dx;
            flexY += dy;
            flexPoints.Add(new double[] { flexX, flexY });
            return;
        }
        pen.MoveBy(dx + originX, dy + originY);
        originX = 0d;
        originY = 0d;
    }

    /// <summary>
    /// Other subroutine 1 starts a flex and 0 ends it with its two curves; 2 adds a point, which the
    /// moves already do. The arguments of any call are left to be taken back, so hint replacement (3) hands
    /// back the subroutine number it was given.
    /// </summary>
    private void CallOtherSubroutine()
    {
        CharStringOperandStack stack = Stack();
        int number = (int)stack.Pop();
        int count = (int)stack.Pop();
        double[] arguments = new double[count];
        for (int i = count - 1; i >= 0; i--)
        {
            arguments[i] = stack.Pop();
        }
        if (number == 1)
        {
            inFlex = true;
            flexPoints.Clear();
            flexX = pen.GetX() + originX;
            flexY = pen.GetY() + originY;
            originX = 0d;
            originY = 0d;
        }
        else if (number == 0 && inFlex)
        {
            inFlex = false;
            EndFlex();
            // The two values taken back after a flex are its end point: x first.
            results.Push(pen.GetY());
            results.Push(pen.GetX());
            return;
        }
        for (int i = 0; i < count; i++)
        {
            results.Push(arguments[i]);
        }
    }

    private void EndFlex()
    {
        // Seven points: the reference point, then three for each curve.
        if (flexPoints.Count < 7)
        {
            return;
        }
        double x = pen.GetX();
        double y = pen.GetY();
        for (int curve = 0; curve < 2; curve++)
        {
            double[] p1 = flexPoints[1 + curve * 3];
            double[] p2 = flexPoints[2 + curve * 3];
            double[] p3 = flexPoints[3 + curve * 3];
            pen.CurveBy(p1[0] - x, p1[1] - y, p2[0] - p1[0], p2[1] - p1[1], p3[0] - p2[0], p3[1] - p2[1]);
            x = p3[0];
            y = p3[1];
        }
    }

    /// <summary>
    /// Runs a subroutine through the same processor, so it shares the operand stack and this pen.
    /// </summary>
    private void CallSubroutine(int index)
    {
        ColorPalette subrs = font.GetInfo().GetSettings().GetPalette();
        if (subrs == null || subrs.Specs == null || index < 0 || index >= subrs.Specs.Length || subrs.Specs[index] == null || subrs.Specs[index].GetData() == null)
        {
            return;
        }
        byte[] program = font.DecodeProgram(subrs.Specs[index].GetData());
        processor.haq(new GlyphRange(program, 0, program.Length));
    }

    /// <summary>
    /// An accented character (escape 6) is drawn from two glyphs of the standard encoding: the base
    /// at the origin and the accent moved so its side bearing point lies adx - asb, ady from it.
    /// </summary>
    private void Seac()
    {
        CharStringOperandStack stack = Stack();
        double asb = stack[0];
        double adx = stack[1];
        double ady = stack[2];
        int baseCode = (int)stack[3];
        int accentCode = (int)stack[4];
        stack.Clear();
        pen.Close();
        finished = true;
        AddComponent(StandardEncoding()[baseCode], 0d, 0d);
        AddComponent(StandardEncoding()[accentCode], adx - asb, ady);
    }

    private void AddComponent(string name, double dx, double dy)
    {
        if (name == null)
        {
            return;
        }
        LayerItem component = font.GetGlyph(new NamedToken(name));
        if (component == null)
        {
            return;
        }
        foreach (IGlyphItem item in component.Items().GetItems())
        {
            glyph.Items().GetItems().Add(GlyphPathBuilder.Translate(item.Duplicate(), dx, dy));
        }
    }

    private static CharacterNameMap StandardEncoding()
    {
        if (standardEncoding == null)
        {
            lock (standardEncodingLock)
            {
                if (standardEncoding == null)
                {
                    CharacterNameMap map = new CharacterNameMap();
                    map.LoadDefaults();
                    standardEncoding = map;
                }
            }
        }
        return standardEncoding;
    }
}
