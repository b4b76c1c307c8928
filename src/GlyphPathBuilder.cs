using System;

/// <summary>
/// Draws the outline of a glyph of a compact font from the operators of its Type 2 charstring. The
/// processor reading the charstring pushes the operands and hands each operator name here; this
/// builder takes its operands from the processor's stack, moves the pen and adds the outline items
/// to the glyph.
/// </summary>
internal sealed class GlyphPathBuilder : IGlyphCommand
{
    private readonly FieldProcessor processor;
    private readonly CffFont font;
    private readonly StyleDefinition style;
    private readonly LayerItem glyph;
    private readonly GlyphPenState pen;
    /// <summary>
    /// The transient array that put and get store to and read from.
    /// </summary>
    private readonly double[] transients = new double[32];
    private readonly Random random = new Random();
    private int stemCount;
    private bool widthRead;
    private bool finished;

    public GlyphPathBuilder(FieldProcessor processor, CffFont font, StyleDefinition style, LayerItem glyph)
    {
        this.processor = processor;
        this.font = font;
        this.style = style;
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
        // Operators after endchar draw nothing.
        if (finished)
        {
            return;
        }
        CharStringOperandStack stack = Stack();
        int first;
        // The two mask operators, named by the ids the processor tests before it reads mask bytes.
        if (text == StringTable.Lookup(-823271015) || text == StringTable.Lookup(-823271026))
        {
            // Operands left before a mask are the pairs of an implicit vstem.
            first = ReadWidth(stack.Count() % 2 == 1);
            stemCount += (stack.Count() - first) / 2;
            stack.Clear();
            // The processor reads as many mask bytes as the value left on top: one bit per stem.
            stack.Push((stemCount + 7) / 8);
            return;
        }
        switch (text)
        {
            case "hstem":
            case "vstem":
            case "hstemhm":
            case "vstemhm":
                first = ReadWidth(stack.Count() % 2 == 1);
                stemCount += (stack.Count() - first) / 2;
                stack.Clear();
                return;
            case "rmoveto":
                first = ReadWidth(stack.Count() > 2);
                pen.MoveBy(stack[first], stack[first + 1]);
                stack.Clear();
                return;
            case "hmoveto":
                first = ReadWidth(stack.Count() > 1);
                pen.MoveBy(stack[first], 0d);
                stack.Clear();
                return;
            case "vmoveto":
                first = ReadWidth(stack.Count() > 1);
                pen.MoveBy(0d, stack[first]);
                stack.Clear();
                return;
            case "rlineto":
                for (int i = 0; i + 1 < stack.Count(); i += 2)
                {
                    pen.LineBy(stack[i], stack[i + 1]);
                }
                stack.Clear();
                return;
            case "hlineto":
                AlternateLines(true);
                return;
            case "vlineto":
                AlternateLines(false);
                return;
            case "rrcurveto":
                for (int i = 0; i + 5 < stack.Count(); i += 6)
                {
                    pen.CurveBy(stack[i], stack[i + 1], stack[i + 2], stack[i + 3], stack[i + 4], stack[i + 5]);
                }
                stack.Clear();
                return;
            case "hhcurveto":
                SameDirectionCurves(true);
                return;
            case "vvcurveto":
                SameDirectionCurves(false);
                return;
            case "hvcurveto":
                AlternateCurves(true);
                return;
            case "vhcurveto":
                AlternateCurves(false);
                return;
            case "rcurveline":
            {
                int i = 0;
                for (; i + 7 < stack.Count(); i += 6)
                {
                    pen.CurveBy(stack[i], stack[i + 1], stack[i + 2], stack[i + 3], stack[i + 4], stack[i + 5]);
                }
                pen.LineBy(stack[i], stack[i + 1]);
                stack.Clear();
                return;
            }
            case "rlinecurve":
            {
                int i = 0;
                for (; i + 7 < stack.Count(); i += 2)
                {
                    pen.LineBy(stack[i], stack[i + 1]);
                }
                pen.CurveBy(stack[i], stack[i + 1], stack[i + 2], stack[i + 3], stack[i + 4], stack[i + 5]);
                stack.Clear();
                return;
            }
            case "flex":
                pen.CurveBy(stack[0], stack[1], stack[2], stack[3], stack[4], stack[5]);
                pen.CurveBy(stack[6], stack[7], stack[8], stack[9], stack[10], stack[11]);
                stack.Clear();
                return;
            case "hflex":
                pen.CurveBy(stack[0], 0d, stack[1], stack[2], stack[3], 0d);
                pen.CurveBy(stack[4], 0d, stack[5], -stack[2], stack[6], 0d);
                stack.Clear();
                return;
            case "hflex1":
                pen.CurveBy(stack[0], stack[1], stack[2], stack[3], stack[4], 0d);
                pen.CurveBy(stack[5], 0d, stack[6], stack[7], stack[8], -(stack[1] + stack[3] + stack[7]));
                stack.Clear();
                return;
            case "flex1":
                Flex1();
                return;
            case "endchar":
                EndChar();
                return;
            case "callsubr":
                CallSubroutine(style.GetPrivateDict().Subrs);
                return;
            case "callgsubr":
                CallSubroutine(font.GetCharStringIndex().GetGlobalSubrs());
                return;
            case "return":
                return;
            case "abs":
                stack.Push(Math.Abs(stack.Pop()));
                return;
            case "neg":
                stack.Push(-stack.Pop());
                return;
            case "sqrt":
                stack.Push(Math.Sqrt(stack.Pop()));
                return;
            case "not":
                stack.Push(stack.Pop() == 0d ? 1d : 0d);
                return;
            case "add":
            case "sub":
            case "mul":
            case "div":
            case "and":
            case "or":
            case "eq":
                Arithmetic(text);
                return;
            case "drop":
                stack.Pop();
                return;
            case "dup":
                stack.Push(stack.Top());
                return;
            case "exch":
            {
                double b = stack.Pop();
                double a = stack.Pop();
                stack.Push(b);
                stack.Push(a);
                return;
            }
            case "index":
            {
                int i = (int)stack.Pop();
                // A negative index copies the top element.
                stack.Push(stack[stack.Count() - 1 - Math.Max(i, 0)]);
                return;
            }
            case "roll":
                Roll();
                return;
            case "put":
            {
                int i = (int)stack.Pop();
                transients[i] = stack.Pop();
                return;
            }
            case "get":
                stack.Push(transients[(int)stack.Pop()]);
                return;
            case "ifelse":
            {
                double v2 = stack.Pop();
                double v1 = stack.Pop();
                double s2 = stack.Pop();
                double s1 = stack.Pop();
                stack.Push(v1 <= v2 ? s1 : s2);
                return;
            }
            case "random":
                // Greater than zero and at most one.
                stack.Push(1d - random.NextDouble());
                return;
        }
        // The processor names the end of the mask bytes it pushed; the bytes are dropped.
        if (text == StringTable.Lookup(-823269411))
        {
            stack.Clear();
        }
    }

    /// <summary>
    /// On the first stack-clearing operator, an extra leading operand is the width, relative to the
    /// nominal width. Returns the index of the operator's own first operand.
    /// </summary>
    private int ReadWidth(bool hasWidth)
    {
        if (widthRead)
        {
            return 0;
        }
        widthRead = true;
        if (hasWidth)
        {
            pen.SetAdvanceWidth(style.GetPrivateDict().NominalWidth + Stack()[0]);
            return 1;
        }
        return 0;
    }

    private void AlternateLines(bool horizontalFirst)
    {
        CharStringOperandStack stack = Stack();
        bool horizontal = horizontalFirst;
        for (int i = 0; i < stack.Count(); i++)
        {
            if (horizontal)
            {
                pen.LineBy(stack[i], 0d);
            }
            else
            {
                pen.LineBy(0d, stack[i]);
            }
            horizontal = !horizontal;
        }
        stack.Clear();
    }

    /// <summary>
    /// hhcurveto and vvcurveto: curves that start and end in one direction; an odd operand count
    /// puts the other coordinate of the first control point in front.
    /// </summary>
    private void SameDirectionCurves(bool horizontal)
    {
        CharStringOperandStack stack = Stack();
        int i = 0;
        double across = 0d;
        if (stack.Count() % 2 == 1)
        {
            across = stack[0];
            i = 1;
        }
        for (; i + 3 < stack.Count(); i += 4)
        {
            if (horizontal)
            {
                pen.CurveBy(stack[i], across, stack[i + 1], stack[i + 2], stack[i + 3], 0d);
            }
            else
            {
                pen.CurveBy(across, stack[i], stack[i + 1], stack[i + 2], 0d, stack[i + 3]);
            }
            across = 0d;
        }
        stack.Clear();
    }

    /// <summary>
    /// hvcurveto and vhcurveto: curves whose start tangent alternates between horizontal and
    /// vertical; a fifth operand on the last curve gives its end the other coordinate.
    /// </summary>
    private void AlternateCurves(bool horizontalFirst)
    {
        CharStringOperandStack stack = Stack();
        bool horizontal = horizontalFirst;
        for (int i = 0; i + 3 < stack.Count(); i += 4)
        {
            double last = stack.Count() - i == 5 ? stack[i + 4] : 0d;
            if (horizontal)
            {
                pen.CurveBy(stack[i], 0d, stack[i + 1], stack[i + 2], last, stack[i + 3]);
            }
            else
            {
                pen.CurveBy(0d, stack[i], stack[i + 1], stack[i + 2], stack[i + 3], last);
            }
            horizontal = !horizontal;
        }
        stack.Clear();
    }

    /// <summary>
    /// The last coordinate of flex1 goes along the axis the curves travel most on; the other ends
    /// where the flex started.
    /// </summary>
    private void Flex1()
    {
        CharStringOperandStack stack = Stack();
        double dx = 0d;
        double dy = 0d;
        for (int i = 0; i < 10; i += 2)
        {
            dx += stack[i];
            dy += stack[i + 1];
        }
        pen.CurveBy(stack[0], stack[1], stack[2], stack[3], stack[4], stack[5]);
        if (Math.Abs(dx) > Math.Abs(dy))
        {
            pen.CurveBy(stack[6], stack[7], stack[8], stack[9], stack[10], -dy);
        }
        else
        {
            pen.CurveBy(stack[6], stack[7], stack[8], stack[9], -dx, stack[10]);
        }
        stack.Clear();
    }

    private void Arithmetic(string text)
    {
        CharStringOperandStack stack = Stack();
        double b = stack.Pop();
        double a = stack.Pop();
        double value;
        switch (text)
        {
            case "add":
                value = a + b;
                break;
            case "sub":
                value = a - b;
                break;
            case "mul":
                value = a * b;
                break;
            case "div":
                value = a / b;
                break;
            case "and":
                value = a != 0d && b != 0d ? 1d : 0d;
                break;
            case "or":
                value = a != 0d || b != 0d ? 1d : 0d;
                break;
            default:
                value = a == b ? 1d : 0d;
                break;
        }
        stack.Push(value);
    }

    /// <summary>
    /// Rolls the top N elements by J positions: a positive J moves elements up the stack.
    /// </summary>
    private void Roll()
    {
        CharStringOperandStack stack = Stack();
        int shift = (int)stack.Pop();
        int count = (int)stack.Pop();
        if (count <= 0)
        {
            return;
        }
        int bottom = stack.Count() - count;
        double[] values = new double[count];
        for (int i = 0; i < count; i++)
        {
            values[i] = stack[bottom + i];
        }
        for (int i = 0; i < count; i++)
        {
            int target = ((i + shift) % count + count) % count;
            stack[bottom + target] = values[i];
        }
    }

    /// <summary>
    /// Runs a subroutine through the same processor, so it shares the operand stack and this pen.
    /// The index operand is biased by the size of the subroutine index.
    /// </summary>
    private void CallSubroutine(RowData subrs)
    {
        int count = subrs.GetCount();
        int bias = count < 1240 ? 107 : count < 33900 ? 1131 : 32768;
        int index = (int)Stack().Pop() + bias;
        int start;
        int length;
        subrs.GetItemRange(index, out start, out length);
        processor.Accept(new GlyphRange(subrs.GetData(), start, length));
    }

    /// <summary>
    /// Closes the outline. With four operands (after the width), endchar draws an accented
    /// character: the base and accent glyphs of two standard encoding codes, the accent moved by the
    /// first two operands.
    /// </summary>
    private void EndChar()
    {
        CharStringOperandStack stack = Stack();
        int first = ReadWidth(stack.Count() == 1 || stack.Count() == 5);
        pen.Close();
        finished = true;
        if (stack.Count() - first == 4)
        {
            double adx = stack[first];
            double ady = stack[first + 1];
            int baseCode = (int)stack[first + 2];
            int accentCode = (int)stack[first + 3];
            stack.Clear();
            AddComponent(baseCode, 0d, 0d);
            AddComponent(accentCode, adx, ady);
            return;
        }
        stack.Clear();
    }

    private void AddComponent(int code, double dx, double dy)
    {
        ushort id = EncodingRegistry.GetInstance().GetStandardEncoding().GetStringId((byte)code);
        ushort[] glyphsById = font.GetCharStringIndex().GetCharset().GetGlyphsById();
        if (id >= glyphsById.Length)
        {
            return;
        }
        LayerItem component = font.GetGlyphByIndex(glyphsById[id]);
        foreach (IGlyphItem item in component.Items().GetItems())
        {
            glyph.Items().GetItems().Add(Translate(item.Duplicate(), dx, dy));
        }
    }

    internal static IGlyphItem Translate(IGlyphItem item, double dx, double dy)
    {
        PointElement point;
        ArcSegment line;
        CubicCurveNode curve;
        GlyphBreak end;
        if ((point = item as PointElement) != null)
        {
            point.SetX(point.GetX() + dx);
            point.SetY(point.GetY() + dy);
        }
        else if ((line = item as ArcSegment) != null)
        {
            line.Offset(dx, dy);
        }
        else if ((curve = item as CubicCurveNode) != null)
        {
            curve.SetPoint1X(curve.GetPoint1X() + dx);
            curve.SetPoint1Y(curve.GetPoint1Y() + dy);
            curve.SetPoint2X(curve.GetPoint2X() + dx);
            curve.SetPoint2Y(curve.GetPoint2Y() + dy);
            curve.SetPoint3X(curve.GetPoint3X() + dx);
            curve.SetPoint3Y(curve.GetPoint3Y() + dy);
        }
        else if ((end = item as GlyphBreak) != null)
        {
            end.SetBreakX(end.GetBreakX() + dx);
            end.SetBreakY(end.GetBreakY() + dy);
        }
        return item;
    }
}
