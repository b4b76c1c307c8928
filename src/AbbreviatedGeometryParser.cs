using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using Aspose.Xps.XpsModel;

/// <summary>
/// Reads the abbreviated geometry syntax of path data into figures and segments: an optional fill
/// rule (F0 even-odd, F1 non-zero), then move (M), line (L), horizontal (H) and vertical (V) line,
/// cubic (C), smooth cubic (S) and quadratic (Q) Bezier, arc (A) and close (Z) commands. A
/// lower-case command takes its coordinates relative to the current point. Coordinates that follow
/// a command without a new letter repeat it (after a move, as lines). Points are stored absolute.
/// </summary>
internal sealed class AbbreviatedGeometryParser
{
    /// <summary>
    /// The command tokens XpsMarkupWriter writes, under the same string ids, so that path data this
    /// library saved reads back (shared/STRINGS.md: the ids' texts stay hidden).
    /// </summary>
    private static readonly KeyValuePair<string, char>[] WrittenCommands =
    {
        new KeyValuePair<string, char>(StringTable.Lookup(-823287933), 'M'),
        new KeyValuePair<string, char>(StringTable.Lookup(-823288073), 'm'),
        new KeyValuePair<string, char>(StringTable.Lookup(-823287877), 'L'),
        new KeyValuePair<string, char>(StringTable.Lookup(-823288081), 'l'),
        new KeyValuePair<string, char>(StringTable.Lookup(-823288741), 'V'),
        new KeyValuePair<string, char>(StringTable.Lookup(-823288177), 'v'),
        new KeyValuePair<string, char>(StringTable.Lookup(-823287861), 'H'),
        new KeyValuePair<string, char>(StringTable.Lookup(-823288257), 'h'),
        new KeyValuePair<string, char>(StringTable.Lookup(-823288717), 'C'),
        new KeyValuePair<string, char>(StringTable.Lookup(-823288153), 'c'),
        new KeyValuePair<string, char>(StringTable.Lookup(-823287837), 'Q'),
        new KeyValuePair<string, char>(StringTable.Lookup(-823288105), 'q'),
        new KeyValuePair<string, char>(StringTable.Lookup(-823288733), 'A'),
        new KeyValuePair<string, char>(StringTable.Lookup(-823287977), 'a'),
    };

    /// <summary>
    /// The non-zero fill rule prefix XpsMarkupWriter writes.
    /// </summary>
    private static readonly string WrittenNonZero = StringTable.Lookup(-823219275);

    private readonly DocumentContext2 context;
    private readonly string text;
    private int position;

    private XpsPathFigure figure;
    private PointF current;
    /// <summary>
    /// Second control point of the last cubic curve, reflected by a smooth cubic that follows it.
    /// </summary>
    private PointF? lastControl;

    internal AbbreviatedGeometryParser(DocumentContext2 context, string text)
    {
        this.context = context;
        this.text = text ?? string.Empty;
    }

    /// <summary>
    /// Adds the figures of the text to the list and returns the fill rule the text names
    /// (even-odd when it names none). Malformed text throws ArgumentException.
    /// </summary>
    internal XpsFillRule Parse(IList<XpsPathFigure> figures)
    {
        XpsFillRule fillRule = XpsFillRule.EvenOdd;
        SkipSeparators();
        if (position < text.Length && text[position] == 'F')
        {
            position++;
            int rule = (int)ReadNumber();
            if (rule != 0 && rule != 1)
                throw Error();
            fillRule = rule == 1 ? XpsFillRule.NonZero : XpsFillRule.EvenOdd;
        }
        else if (string.CompareOrdinal(text, position, WrittenNonZero, 0, WrittenNonZero.Length) == 0)
        {
            position += WrittenNonZero.Length;
            fillRule = XpsFillRule.NonZero;
        }
        bool closed = false;
        SkipSeparators();
        while (position < text.Length)
        {
            char command = ReadCommand();
            bool relative = char.IsLower(command);
            char upper = char.ToUpperInvariant(command);
            if (upper == 'M')
            {
                PointF start = ReadPoint(relative);
                figure = new XpsPathFigure(context, start, false);
                figure.SetRelative(relative);
                figures.Add(figure);
                current = start;
                lastControl = null;
                closed = false;
                // Further pairs after a move are lines.
                if (HasNumber())
                    ReadPoly(1, relative, 'L');
            }
            else if (upper == 'Z')
            {
                if (figure == null)
                    throw Error();
                figure.IsClosed = true;
                current = figure.StartPoint;
                lastControl = null;
                closed = true;
            }
            else if ("LHVCQSA".IndexOf(upper) >= 0)
            {
                if (figure == null)
                    throw Error();
                if (closed)
                {
                    // Drawing on after a close starts a new figure at the closed figure's start.
                    figure = new XpsPathFigure(context, current, false);
                    figures.Add(figure);
                    closed = false;
                }
                if (upper == 'A')
                    ReadArcs(relative);
                else
                    ReadPoly(upper == 'C' || upper == 'S' ? 3 : upper == 'Q' ? 2 : 1, relative, upper);
            }
            else
            {
                throw Error();
            }
            SkipSeparators();
        }
        return fillRule;
    }

    /// <summary>
    /// The command at the current position: a letter, or a token XpsMarkupWriter writes.
    /// </summary>
    private char ReadCommand()
    {
        int length = 0;
        char command = text[position];
        foreach (KeyValuePair<string, char> token in WrittenCommands)
        {
            if (token.Key.Length > length && string.CompareOrdinal(text, position, token.Key, 0, token.Key.Length) == 0)
            {
                length = token.Key.Length;
                command = token.Value;
            }
        }
        position += Math.Max(length, 1);
        return command;
    }

    /// <summary>
    /// Reads the repeated coordinates of one line or curve command into one poly segment.
    /// </summary>
    private void ReadPoly(int pointsPerCurve, bool relative, char command)
    {
        List<PointF> points = new List<PointF>();
        do
        {
            PointF origin = current;
            PointF[] curve = new PointF[pointsPerCurve];
            int first = 0;
            if (command == 'S')
            {
                // The first control point is the reflection of the last cubic's second one about
                // the current point, or the current point when no cubic comes before.
                curve[0] = lastControl.HasValue
                    ? new PointF(2 * current.X - lastControl.Value.X, 2 * current.Y - lastControl.Value.Y)
                    : current;
                first = 1;
            }
            for (int i = first; i < pointsPerCurve; i++)
            {
                if (command == 'H')
                    curve[i] = new PointF(ReadNumber() + (relative ? origin.X : 0f), current.Y);
                else if (command == 'V')
                    curve[i] = new PointF(current.X, ReadNumber() + (relative ? origin.Y : 0f));
                else
                    curve[i] = ReadPoint(relative, origin);
            }
            points.AddRange(curve);
            current = curve[pointsPerCurve - 1];
            lastControl = pointsPerCurve == 3 ? curve[1] : (PointF?)null;
        }
        while (HasNumber());

        XpsPathSegment segment;
        if (pointsPerCurve == 3)
            segment = new XpsPolyBezierSegment(context, points.ToArray());
        else if (pointsPerCurve == 2)
            segment = new XpsPolyQuadraticBezierSegment(context, points.ToArray());
        else
            segment = new XpsPolyLineSegment(context, points.ToArray());
        segment.SetRelative(relative);
        figure.Segments.Add(segment);
    }

    /// <summary>
    /// Reads each repetition of an arc command into an arc segment of its own.
    /// </summary>
    private void ReadArcs(bool relative)
    {
        do
        {
            float radiusX = ReadNumber();
            float radiusY = ReadNumber();
            float rotation = ReadNumber();
            bool isLargeArc = ReadFlag();
            bool clockwise = ReadFlag();
            PointF end = ReadPoint(relative, current);
            XpsArcSegment arc = new XpsArcSegment(context, end, new SizeF(radiusX, radiusY), rotation, isLargeArc,
                clockwise ? XpsSweepDirection.Clockwise : XpsSweepDirection.Counterclockwise);
            arc.SetRelative(relative);
            figure.Segments.Add(arc);
            current = end;
        }
        while (HasNumber());
        lastControl = null;
    }

    private bool ReadFlag()
    {
        float value = ReadNumber();
        if (value != 0f && value != 1f)
            throw Error();
        return value == 1f;
    }

    private PointF ReadPoint(bool relative)
    {
        return ReadPoint(relative, current);
    }

    private PointF ReadPoint(bool relative, PointF origin)
    {
        float x = ReadNumber();
        float y = ReadNumber();
        return relative ? new PointF(origin.X + x, origin.Y + y) : new PointF(x, y);
    }

    private bool HasNumber()
    {
        SkipSeparators();
        if (position >= text.Length)
            return false;
        char c = text[position];
        return char.IsDigit(c) || c == '-' || c == '+' || c == '.';
    }

    /// <summary>
    /// Reads a number: sign, digits with an optional fraction, optional exponent.
    /// </summary>
    private float ReadNumber()
    {
        if (!HasNumber())
            throw Error();
        int start = position;
        if (text[position] == '-' || text[position] == '+')
            position++;
        int digits = 0;
        while (position < text.Length && char.IsDigit(text[position]))
        {
            position++;
            digits++;
        }
        if (position < text.Length && text[position] == '.')
        {
            position++;
            while (position < text.Length && char.IsDigit(text[position]))
            {
                position++;
                digits++;
            }
        }
        if (digits == 0)
            throw Error();
        if (position < text.Length && (text[position] == 'e' || text[position] == 'E'))
        {
            int mark = position++;
            if (position < text.Length && (text[position] == '-' || text[position] == '+'))
                position++;
            if (position < text.Length && char.IsDigit(text[position]))
            {
                while (position < text.Length && char.IsDigit(text[position]))
                    position++;
            }
            else
            {
                position = mark;
            }
        }
        return float.Parse(text.Substring(start, position - start), NumberStyles.Float, CultureInfo.InvariantCulture);
    }

    private void SkipSeparators()
    {
        while (position < text.Length && (char.IsWhiteSpace(text[position]) || text[position] == ','))
            position++;
    }

    private ArgumentException Error()
    {
        return new ArgumentException(string.Format(CultureInfo.InvariantCulture,
            "Invalid abbreviated geometry at position {0}: {1}", position, text));
    }
}
