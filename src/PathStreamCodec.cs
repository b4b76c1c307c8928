/*
 * Serializes a GlyphPath as a command stream and reads it back into new figures. The stream starts
 * with a ushort command count. Each command is a byte: a move or line carries one Int32 point, a
 * curve three, and a close none. WriteFigures emits a move only when a figure's first segment does
 * not start at the current pen point, and patches the count once all commands are written.
 * ReadFigures keeps the same pen state, starts a new closed figure at each move or close, and
 * removes an empty trailing figure. Coordinates are truncated to integers on write, so fractional
 * points do not come back unchanged.
 */
using System.IO;
using System.Drawing;

/// <summary>
/// Reads and writes glyph figures as a compact command stream.
/// </summary>
internal sealed class PathStreamCodec
{
    /// <summary>
    /// These byte values define the stream format shared by the reader and writer.
    /// </summary>
    private const byte MoveToCmd = 0;
    private const byte LineToCmd = 1;
    private const byte CurveToCmd = 2;
    private const byte ClosePathCmd = 3;

    private GlyphPath figures;
    private int offset;
    private float weight;

    public PathStreamCodec(GlyphPath a)
    {
        figures = a;
    }

    /// <summary>Gets the offset.</summary>
    internal int GetOffset()
    {
        return offset;
    }
    /// <summary>Sets the offset.</summary>
    internal void SetOffset(int a)
    {
        offset = a;
    }

    /// <summary>Gets the weight.</summary>
    internal float GetWeight()
    {
        return weight;
    }
    /// <summary>Sets the weight.</summary>
    internal void SetWeight(float a)
    {
        weight = a;
    }
    /// <summary>Gets the figures.</summary>
    public GlyphPath GetFigures()
    {
        return figures;
    }

    /// <summary>
    /// Loads the figures from the stream.
    /// </summary>
    internal void ReadFigures(System.IO.BinaryReader a)
    {
        // Reading replaces the current figures; AddFigure appends through GetFigures, so this
        // assignment must come first.
        figures = new GlyphPath();

        BezierSegment current = null;
        PointF startPoint = PointF.Empty;
        var cmdCount = a.ReadUInt16();

        var c = 0;
        var y = 0;
        startPoint = PointF.Empty;

        for (var i = 0; i < cmdCount; i++)
        {
            var cmd = a.ReadByte();

            switch (cmd)
            {
                // Every move appends a new figure, so an empty figure left between two moves stays
                // in the path; only an empty last figure is removed below.
                case MoveToCmd:
                    c = a.ReadInt32();
                    y = a.ReadInt32();
                    startPoint = new PointF(c, y);
                    current = AddFigure();
                    break;
                case LineToCmd:
                    // A line or curve before any move opens a figure and draws from the pen, which
                    // starts at (0,0).
                    current = current ?? AddFigure();

                    var endPoint = new PointF(a.ReadInt32(), a.ReadInt32());
                    current.AddLine(startPoint, endPoint);

                    startPoint = endPoint;
                    break;
                case CurveToCmd:
                    current = current ?? AddFigure();
                    var p1 = new PointF(a.ReadInt32(), a.ReadInt32());
                    var p2 = new PointF(a.ReadInt32(), a.ReadInt32());
                    endPoint = new PointF(a.ReadInt32(), a.ReadInt32());

                    // The curve's start is the previous end point, which is why only three points
                    // are stored per curve.
                    current.AddBezier(new[]
                        {
                            startPoint, p1, p2, endPoint
                        });

                    startPoint = endPoint;

                    break;
                // A close opens the next figure but keeps the pen, so a following line continues
                // from the last end point, matching the writer's pen tracking.
                case ClosePathCmd:
                    if (current != null)
                    {
                        current = AddFigure();
                    }

                    break;
            }
        }

        // Every non-empty figure is followed by a close, which leaves an empty figure at the end;
        // it is removed here.
        if (figures.GetChildCount() > 0)
        {
            var last = (BezierSegment)figures[figures.GetChildCount() - 1];

            if (last.GetChildCount() == 0)
            {
                figures.RemoveChild(last);
            }
        }
    }

    /// <summary>
    /// Adds a new figure.
    /// </summary>
    private BezierSegment AddFigure()
    {
        var gp = new BezierSegment();
        gp.SetClosed(true);
        var figure = gp;

        GetFigures().AddChild(figure);
        return figure;
    }

    /// <summary>
    /// Saves the figures to the stream.
    /// </summary>
    internal void WriteFigures(System.IO.BinaryWriter a)
    {
        if (GetFigures().GetChildCount() == 0)
        {
            // An empty path writes only a zero count.
            a.Write((ushort)0);
            return;
        }

        // The count is written as a placeholder and patched later, which requires a seekable
        // stream.
        var startPos = a.BaseStream.Position;
        // The pen starts at (0,0), as in the reader, so an omitted move decodes to the same start
        // point.
        var py = PointF.Empty;
        ushort cmdCount = 0;

        a.Write((ushort)0);
        for (var j = 0; j < GetFigures().GetChildCount(); j++)
        {
            var gp = (BezierSegment)GetFigures()[j];

            // Empty figures write no commands, not even a close.
            if (gp.GetChildCount() == 0)
                continue;
            
            for (var i = 0; i < gp.GetChildCount(); i++)
            {
                if (gp[i] is Polyline)
                {
                    var l = (Polyline)gp[i];

                    // A move is written only for a figure's first segment, and only when its start
                    // differs from the pen. Later segments are taken to continue from the pen, so
                    // only the second point is written as the line end.
                    if (i == 0 && py != l.GetPoints()[0])
                    {
                        py = l.GetPoints()[0];

                        a.Write(MoveToCmd);
                        a.Write((int)py.X);
                        a.Write((int)py.Y);
                        cmdCount++;
                    }

                    py = l.GetPoints()[1];

                    a.Write(LineToCmd);
                    a.Write((int)py.X);
                    a.Write((int)py.Y);
                    cmdCount++;

                }
                else if (gp[i] is QuadPath)
                {
                    // This segment type carries two control points and is written as a curve
                    // command.
                    var l = (QuadPath)gp[i];

                    if (i == 0)
                    {
                        var n = py;
                        if (n != l.GetQuad().GetStartPoint())
                        {
                            py = l.GetQuad().GetStartPoint();

                            a.Write(MoveToCmd);
                            a.Write((int)py.X);
                            a.Write((int)py.Y);
                            cmdCount++;
                        }
                    }

                    var p1 = l.GetQuad().GetControlPoint1();
                    var p2 = l.GetQuad().GetControlPoint2();

                    py = l.GetQuad().GetEndPoint();

                    a.Write(CurveToCmd);
                    a.Write((int)p1.X);
                    a.Write((int)p1.Y);
                    a.Write((int)p2.X);
                    a.Write((int)p2.Y);
                    a.Write((int)py.X);
                    a.Write((int)py.Y);
                    cmdCount++;
                }
            }

            // This always holds here since empty figures were skipped, so every written figure
            // ends with a close.
            if (gp.GetChildCount() > 0)
            {
                a.Write(ClosePathCmd);
                cmdCount++;
            }
        }

        var endPos = a.BaseStream.Position;
        a.BaseStream.Seek(startPos, SeekOrigin.Begin);
        // The real count overwrites the placeholder at the start position.
        a.Write(cmdCount);

        // This leaves the position just after the last command written.
        a.BaseStream.Seek(endPos, SeekOrigin.Begin);
    }
    
}
