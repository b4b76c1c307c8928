/*
 * Rasterizes a layer's glyph outlines into a monochrome bitmap, optionally grid-fitting them
 * first. BuildLayout sets the bitmap origin, then, when stem alignment is on, AlignStems moves
 * every stem and control edge onto pixel boundaries, and AlignItems snaps the outline points to
 * those moved edges, changing the layer's items in place. RenderBody then walks the segments,
 * sampling straight ones in RenderLine and cubic ones in HintCurve. Each sample goes to a plot
 * method that sets a pixel only when the sample's fractional position passes a threshold chosen by
 * its drawing direction. All switches, step sizes and tolerances come from the shared
 * HintingSettings instance.
 */
using System;

/// <summary>
/// Builds a hinted monochrome bitmap from the outlines of a layer.
/// </summary>
internal sealed class HintedLayoutBuilder
{
    private LayerItem layer;
    /// <summary>
    /// Pixels per inch, used both to size the bitmap and in ToPixels.
    /// </summary>
    private int resolution;
    /// <summary>
    /// Extra scale factor, applied together with resolution.
    /// </summary>
    private double scale;

    public HintedLayoutBuilder(LayerItem a, int b, double g)
    {
        layer = a;
        resolution = b;
        scale = g;
    }

    /// <summary>
    /// Builds the hinted bitmap.
    /// </summary>
    public MonochromeBitmap BuildLayout()
    {
        var b = new MonochromeBitmap(resolution, scale);

        // Divisor in every design-to-pixel conversion: pixel = design * unitsPerInch / dlg. It is
        // an integer, so a zero value throws on the integer divisions below.
        var dlg = layer.Zoom2();
        var unitsPerInch = b.ExactWidth();

        // The cast happens before the division, so the result is truncated toward zero. For
        // example, MinX -150 with 72 units per inch and dlg 1000 gives -10800 / 1000 = -10.
        b.OriginX((int)(layer.MinX() * unitsPerInch) / dlg);
        b.OriginY((int)(layer.MinY() * unitsPerInch) / dlg);
        b.Tag((int)(layer.OffsetXValue() * unitsPerInch) / dlg);

        // Grid fitting needs the setting and at least one option figure. All stems are aligned
        // before any point is snapped, because SnapX and SnapY read the moved edge positions.
        if (HintingSettings.GetInstance().GetAlignStems() && layer.Options().Count > 0)
        {
            foreach (Item figure in layer.Options())
                AlignStems(figure, b);

            // AlignItems rewrites the coordinates of the same items that RenderBody reads below,
            // so the rendered outline is the fitted one.
            AlignItems(layer.Items().GetItems());
        }

        // With outline rendering off, the bitmap comes back with its origin and tag set but no
        // bits.
        if (HintingSettings.GetInstance().GetRenderOutlines())
            RenderBody(layer.Items(), b, dlg, unitsPerInch);

        return b;
    }

    public double ToPixels(double a)
    {
        // Pixels per design unit times the zoom. With scale 1 and resolution 144, iy is 2, so a =
        // 700 with Zoom2 1000 gives 1.4, which is truncated to 1 even though the return type is
        // double.
        var iy = (double)scale * resolution / 72;
        var newValue = (int)(a * (double)iy / (double)layer.Zoom2());

        return newValue;
    }

    private void RenderBody(GlyphBody a, MonochromeBitmap b, int g, double i)
    {
        // The pen starts at (0,0), so a drawing segment before any PointElement is traced from the
        // origin.
        double x0 = 0, y0 = 0;

        foreach (var segment in a.GetItems())
        {
            // A PointElement only moves the pen; it draws nothing.
            var line = segment as PointElement;
            if (line != null)
            {
                x0 = line.GetX();
                y0 = line.GetY();
            }

            // ArcSegment and GlyphBreak are both traced as straight lines from the pen to their
            // end point.
            var cubSegment = segment as ArcSegment;
            if (cubSegment != null)
            {
                RenderLine(b, i, g, x0, y0, cubSegment.GetEndX(), cubSegment.GetEndY());

                x0 = cubSegment.GetEndX();
                y0 = cubSegment.GetEndY();
            }

            var qubic = segment as GlyphBreak;
            if (qubic != null)
            {
                RenderLine(b, i, g, x0, y0, qubic.GetBreakX(), qubic.GetBreakY());

                x0 = qubic.GetBreakX();
                y0 = qubic.GetBreakY();
            }

            // CubicCurveNode supplies two control points and an end point; the pen is the curve's
            // start.
            var arc = segment as CubicCurveNode;
            if (arc != null)
            {
                HintCurve(b, i, g, x0, y0, arc.GetPoint1X(), arc.GetPoint1Y(), arc.GetPoint2X(), arc.GetPoint2Y(), arc.GetPoint3X(), arc.GetPoint3Y());

                x0 = arc.GetPoint3X();
                y0 = arc.GetPoint3Y();
            }
        }
    }

    /// <summary>
    /// Walks the line from (i,r) to (f,u) in fixed LineStep increments. It steps along x, or along
    /// y when the line is vertical, and the direction-dependent loop test handles both directions.
    /// </summary>
    private void RenderLine(MonochromeBitmap a, double b, int g, double i, double r, double f, double u)
    {
        double x0 = 0, y0 = 0;
        var linesCount = 0;

        // A zero-length line takes the vertical branch, produces one sample and plots nothing.
        if (i != f)
        {
            var x = i;

            while (f > i ? x <= f : x >= f)
            {
                // Linear interpolation of y at the current x. For example, from (0,0) to (4,2) the
                // sample at x = 1 gives y = 0.5.
                var y = (u - r) * ((x - i) / (f - i)) + r;
                // The first two samples only set the previous position; plotting starts at the
                // third. From x = 0 to 3 with step 1, only x = 2 and x = 3 are plotted. Each plot
                // gets flags saying whether x and y increased since the previous sample.
                if (linesCount > 1)
                    PlotLinePoint(a, b, g, x, y, x > x0, y > y0);

                x0 = x;
                y0 = y;
                linesCount++;

                x += f > i ? HintingSettings.GetInstance().GetLineStep() : -HintingSettings.GetInstance().GetLineStep();
            }
        }
        else
        {
            var y = r;

            while (u > r ? y <= u : y >= u)
            {
                if (linesCount > 1)
                    PlotLinePoint(a, b, g, i, y, i > x0, y > y0);

                x0 = i;
                y0 = y;
                linesCount++;

                y += u > r ? HintingSettings.GetInstance().GetLineStep() : -HintingSettings.GetInstance().GetLineStep();
            }
        }
    }

    /// <summary>
    /// Samples a cubic Bezier with start (i,r), controls (f,u) and (c,e), and end (o,p), written in
    /// power form k3*t^3 + k2*t^2 + f1*t + k1.
    /// </summary>
    public void HintCurve(MonochromeBitmap a, double b, int g, double i, double r, double f, double u, double c, double e, double o, double p)
    {
        var k1_0 = i;
        var k1_1 = r;
        // f1 = 3(P1 - P0), k2 = 3(P0 - 2P1 + P2) and k3 = P3 - 3P2 + 3P1 - P0, so the sum at t = 1
        // is exactly P3.
        var f1_0 = 3 * (f - k1_0);
        var f1_1 = 3 * (u - k1_1);
        var k2_0 = 3 * (c - f) - f1_0;
        var k2_1 = 3 * (e - u) - f1_1;
        var k3_0 = o - k1_0 - f1_0 - k2_0;
        var k3_1 = p - k1_1 - f1_1 - k2_1;

        var segmantCount = (int)HintingSettings.GetInstance().GetCurveSegmentCount();

        // Dividing by count - 1 makes t run from 0 to 1 inclusive. With 5 samples, t is 0, 0.25,
        // 0.5, 0.75 and 1.
        var step = 1 / (segmantCount - 1d);

        double x0 = 0, y0 = 0;
        double newX = 0, newY = 0;
        for (var j = 0; j < segmantCount; j++)
        {
            var t = j * (step);

            newX = (k3_0 * Math.Pow(t, 3) + k2_0 * Math.Pow(t, 2) + f1_0 * t + k1_0);
            newY = (k3_1 * Math.Pow(t, 3) + k2_1 * Math.Pow(t, 2) + f1_1 * t + k1_1);

            // As in RenderLine, the first two samples are not plotted; each later one is compared
            // with the previous sample to get the direction flags.
            if (j > 1)
                PlotCurvePoint(a, b, g, newX, newY, newX > x0, newY > y0);

            x0 = newX;
            y0 = newY;
        }
    }

    /// <summary>
    /// Converts a design point to pixels, then sets the pixel holding it only if the fractional
    /// parts pass thresholds picked by direction (f means x increased, u means y increased). For
    /// example, moving right and up, (10.3, 4.2) has fractions 0.3 &gt; 0.2 and 0.2 &lt; 0.5, so
    /// bit (10,4) is set.
    /// </summary>
    private static void PlotLinePoint(MonochromeBitmap a, double b, int g, double i, double r, bool f, bool u)
    {
        // Inverting flips both flags, so the opposite quadrant's thresholds apply.
        if (HintingSettings.GetInstance().GetInvertDirection())
        {
            f = !f;
            u = !u;
        }

        var x = i * b / g;
        var y = r * b / g;

        // Math.Abs keeps negative coordinates comparable: -2.3 truncates to -2 with fraction 0.3.
        var pixelX = Math.Abs(x - (int)x);
        var pixelY = Math.Abs(y - (int)y);
        if (u && f)
        {
            if (pixelX > 0.2 && pixelY < 0.5)
            {
                a.SetBit((int)x, (int)y);
            }
        }
        else if (u && !f)
        {
            if (pixelX > 0.3 && pixelY > 0.5)
            {
                a.SetBit((int)x, (int)y);
            }
        }

        else if (!u && f)
        {
            if (pixelX < 0.7 && pixelY < 0.5)
            {
                a.SetBit((int)x, (int)y);
            }
        }
        else if (!u && !f && pixelX < 0.9 && pixelY > 0.5)
        {
            a.SetBit((int)x, (int)y);
        }
    }

    /// <summary>
    /// Same scheme as PlotLinePoint but with curve-specific thresholds; for example, moving right
    /// and up needs a y fraction below 0.3 rather than 0.5.
    /// </summary>
    private static void PlotCurvePoint(MonochromeBitmap a, double b, int g, double i, double r, bool f, bool u)
    {
        if (HintingSettings.GetInstance().GetInvertDirection())
        {
            f = !f;
            u = !u;
        }

        var x = i * b / g;
        var y = r * b / g;

        var pixelX = Math.Abs(x - (int)x);
        var pixelY = Math.Abs(y - (int)y);
        if (u && f)
        {
            if (pixelX > 0.2 && pixelY < 0.3)
            {
                a.SetBit((int)x, (int)y);
            }
            else if (pixelX > 0.5 && pixelY < 0.3)
            {
                a.SetBit((int)x, (int)y + 1);
            }
        }
        else if (u && !f)
        {
            if (pixelX > 0.5 && pixelY > 0.5)
            {
                a.SetBit((int)x, (int)y);
            }
        }

        else if (!u && f)
        {
            if (pixelX < 0.7 && pixelY < 0.5)
            {
                a.SetBit((int)x, (int)y);
            }
        }
        else if (!u && !f && pixelX < 0.6 && pixelY > 0.5)
        {
            a.SetBit((int)x, (int)y);
        }
    }

    /// <summary>
    /// Snaps every owned point of every segment to its owner figure's edges. Points without an
    /// owner keep their coordinates.
    /// </summary>
    private void AlignItems(ItemList2 a)
    {
        foreach (var segment in a)
        {
            var line = segment as PointElement;
            if (line != null)
            {
                if (line.GetOwner() != null)
                {
                    // Y is snapped before X because SnapX matches neighbors by the already snapped
                    // Y.
                    line.SetY(SnapY(line, line.GetOwner(), line.GetY()));
                    line.SetX(SnapX(line, line.GetOwner(), line.GetX(), line.GetY(), layer.Items().GetItems()));
                }
            }

            var cubSegment = segment as ArcSegment;
            if (cubSegment != null)
            {
                if (cubSegment.GetArcOwner() != null)
                {
                    cubSegment.SetEndY(SnapY(cubSegment, cubSegment.GetArcOwner(), cubSegment.GetEndY()));
                    cubSegment.SetEndX(SnapX(cubSegment, cubSegment.GetArcOwner(), cubSegment.GetEndX(), cubSegment.GetEndY(), layer.Items().GetItems()));
                }
            }

            var arc = segment as CubicCurveNode;
            if (arc != null)
            {
                if (arc.GetCurveOwner() != null)
                {
                    // Each of the three cubic points is snapped on its own, Y then X.
                    arc.SetPoint1Y(SnapY(arc, arc.GetCurveOwner(), arc.GetPoint1Y()));

                    arc.SetPoint1X(SnapX(arc, arc.GetCurveOwner(), arc.GetPoint1X(), arc.GetPoint1Y(), layer.Items().GetItems()));

                    arc.SetPoint2Y(SnapY(arc, arc.GetCurveOwner(), arc.GetPoint2Y()));

                    arc.SetPoint2X(SnapX(arc, arc.GetCurveOwner(), arc.GetPoint2X(), arc.GetPoint2Y(), layer.Items().GetItems()));

                    arc.SetPoint3Y(SnapY(arc, arc.GetCurveOwner(), arc.GetPoint3Y()));

                    arc.SetPoint3X(SnapX(arc, arc.GetCurveOwner(), arc.GetPoint3X(), arc.GetPoint3Y(), layer.Items().GetItems()));
                }
            }

            var qubic = segment as GlyphBreak;
            if (qubic != null)
            {
                if (qubic.GetBreakOwner() != null)
                {
                    qubic.SetBreakY(SnapY(qubic, qubic.GetBreakOwner(), qubic.GetBreakY()));
                    qubic.SetBreakX(SnapX(qubic, qubic.GetBreakOwner(), qubic.GetBreakX(), qubic.GetBreakY(), layer.Items().GetItems()));
                }
            }
        }
    }

    /// <summary>
    /// Snaps an x coordinate g at height i to the stems of figure b. The first stem whose IsSnapped
    /// accepts g decides the result. Otherwise, with neighbor matching on, the method looks for
    /// another item at the same height, within tolerance, on the opposite side of the stem at about
    /// the same distance. It shifts both points by the stem's shift, keeping them symmetric about
    /// the stem. If nothing matches, g is returned unchanged.
    /// </summary>
    private double SnapX(IGlyphItem a, Item b, double g, double i, ItemList2 r)
    {
        foreach (var xpsSegment in b)
        {
            var stem = xpsSegment as StemEdge;
            if (stem == null) //skip all but stems
                continue;

            if (stem.IsSnapped(g))
            {
                return stem.Snap(g);
            }

            // For example, take a stem from 100 with width 20. A point at 90 is 10 to the left,
            // and a neighbor at 130 is 10 to the right. Sides differ and distances match, so both
            // move by GetShift.
            if (HintingSettings.GetInstance().GetMatchNeighbors())
            {
                double hy;
                bool hz;
                MeasureDistance(stem, g, out hy, out hz);

                // Only PointElement, ArcSegment and GlyphBreak items are considered as neighbors;
                // the neighbor is moved here directly, as a side effect.
                foreach (var segment in r)
                {
                    // skip itself
                    if (segment == a)
                        continue;

                    {
                        var aline = segment as PointElement;

                        if (aline != null)
                        {
                            if (!ProximityTest.AreClose(i, aline.GetY(), HintingSettings.GetInstance().GetTolerance()))
                                continue;

                            double fn;
                            bool fo;
                            MeasureDistance(stem, aline.GetX(), out fn, out fo);

                            if (hz != fo && ProximityTest.AreClose(Math.Abs(hy), Math.Abs(fn), HintingSettings.GetInstance().GetTolerance()))
                            {
                                aline.SetX(aline.GetX() + stem.GetShift());
                                return g + stem.GetShift();
                            }
                        }
                    }

                    {
                        var cubSegment = segment as ArcSegment;
                        if (cubSegment != null)
                        {
                            if (!ProximityTest.AreClose(i, cubSegment.GetEndY(), HintingSettings.GetInstance().GetTolerance()))
                                continue;

                            double fn;
                            bool fo;
                            MeasureDistance(stem, cubSegment.GetEndX(), out fn, out fo);

                            if (hz != fo && ProximityTest.AreClose(Math.Abs(hy), Math.Abs(fn), HintingSettings.GetInstance().GetTolerance()))
                            {
                                cubSegment.SetEndX(cubSegment.GetEndX() + stem.GetShift());
                                return g + stem.GetShift();
                            }
                        }
                    }

                    {
                        var qubic = segment as GlyphBreak;
                        if (qubic != null)
                        {
                            if (!ProximityTest.AreClose(i, qubic.GetBreakY(), HintingSettings.GetInstance().GetTolerance()))
                                continue;

                            double fn;
                            bool fo;
                            MeasureDistance(stem, qubic.GetBreakX(), out fn, out fo);

                            if (hz != fo && ProximityTest.AreClose(Math.Abs(hy), Math.Abs(fn), HintingSettings.GetInstance().GetTolerance()))
                            {
                                qubic.SetBreakX(qubic.GetBreakX() + stem.GetShift());
                                return g + stem.GetShift();
                            }
                        }
                    }
                }
            }
        }

        return g;
    }

    /// <summary>
    /// Calculates the horizontal distance between a position and a stem.
    /// </summary>
    private static void MeasureDistance(StemEdge a, double b, out double g, out bool i)
    {
        // Distance to the left edge when b is left of the stem (i is true). Otherwise it is the
        // distance past the right edge, which is negative inside the stem. With start 100 and
        // width 20, b = 110 gives -10.
        i = false;

        if (b < a.GetStart())
        {
            i = true;
            g = a.GetStart() - b;
        }
        else
        {
            g = b - (a.GetStart() + a.GetWidth());
        }
    }

    /// <summary>
    /// Returns Snap from the first ControlEdge in the figure that accepts g, else g unchanged;
    /// stems are not considered here.
    /// </summary>
    private static double SnapY(IGlyphItem a, Item b, double g)
    {
        foreach (var xpsSegment in b)
        {
            var curve = xpsSegment as ControlEdge;
            if (curve != null && curve.IsSnapped(g))
                return curve.Snap(g);
        }

        return g;
    }

    /// <summary>
    /// Aligns the stems of a figure to the pixel grid.
    /// </summary>
    private void AlignStems(Item a, MonochromeBitmap b)
    {
        ControlEdge bzCurve;
        StemEdge arbitraryCurve;

        // bounds is an integer and unitsPerInch a double, so boundsAsBitmap is a double giving
        // design units per pixel. For example, 1000 / 50 = 20.
        var bounds = layer.Zoom2();
        var unitsPerInch = b.ExactWidth();
        var boundsAsBitmap = bounds / unitsPerInch;

        foreach (var segment in a)
        {
            bzCurve = segment as ControlEdge;
            if (bzCurve != null)
            {
                // Both stem ends are converted to pixels and rounded. With bounds 1000 and 50
                // units per inch, start 205 and length 48 give 10.25 and 12.65. The start is
                // nearer its pixel (0.25 against 0.35), so it moves to 200 plus the offset.
                var startCoor = bzCurve.GetStartPos() * unitsPerInch / bounds;
                var startCoorPix = Math.Round(startCoor);
                var endCoor = (bzCurve.GetStartPos() + bzCurve.GetLength()) * unitsPerInch / bounds;
                var endCoorPix = Math.Round(endCoor);

                var diff = HintingSettings.GetInstance().GetStemOffset();
                var correctStart = false;
                // Ties go to the end-aligned branch.
                if (Math.Abs(startCoor - startCoorPix) < Math.Abs(endCoor - endCoorPix))
                {
                    // The offset sign follows the stem direction, so the aligned edge is always
                    // pushed toward the stem's interior.
                    if (bzCurve.GetLength() < 0)
                        diff = -diff;

                    bzCurve.SetStartPos(bounds * startCoorPix / unitsPerInch + diff);
                    bzCurve.SetSpan(bzCurve.GetEndPos() - bzCurve.GetStartPos());

                    correctStart = true;
                }
                else
                {
                    if (bzCurve.GetLength() > 0)
                        diff = -diff;

                    // Start is placed one length before the rounded end, so the end lands on the
                    // pixel boundary.
                    bzCurve.SetStartPos(bounds * endCoorPix / unitsPerInch - bzCurve.GetLength() + diff);
                    bzCurve.SetSpan(bzCurve.GetEndPos() - bzCurve.GetStartPos());

                    correctStart = false;
                }

                // Width snapping applies only to spans wider than one pixel. A span is snapped
                // when the part past whole pixels is under half a pixel. With 20 units per pixel,
                // a span of 47 (remainder 7) is snapped to 2 pixels less the tolerance, while 55
                // (remainder 15) is left alone.
                if (HintingSettings.GetInstance().GetSnapStemWidth() && Math.Abs(bzCurve.GetSpan()) > boundsAsBitmap)
                {
                    var pixels = (int)(bzCurve.GetSpan() / boundsAsBitmap);
                    if (pixels > 0 && (bzCurve.GetSpan() - pixels * boundsAsBitmap) < boundsAsBitmap / 2)
                    {
                        bzCurve.SetEndPos(pixels * boundsAsBitmap - HintingSettings.GetInstance().GetTolerance());
                        if (bzCurve.GetSpan() < 0)
                            bzCurve.SetEndPos(-bzCurve.GetLength());

                        // When the end was the aligned edge, the start is moved again relative to
                        // the new end value.
                        if (!correctStart)
                        {
                            var w = Math.Abs(bzCurve.GetSpan() - bzCurve.GetLength());

                            bzCurve.SetStartPos(bzCurve.GetEndPos() + (bzCurve.GetSpan() > 0 ? w : -w));
                        }
                    }
                }
            }
            else
            {
                // StemEdge gets the same treatment through its Start, Extent, Width and End
                // accessors.
                arbitraryCurve = segment as StemEdge;
                if (arbitraryCurve != null)
                {
                    var startCoor = arbitraryCurve.GetStart() * unitsPerInch / bounds;
                    var startCoorPix = Math.Round(startCoor);
                    var endCoor = (arbitraryCurve.GetStart() + arbitraryCurve.GetExtent()) * unitsPerInch / bounds;
                    var endCoorPix = Math.Round(endCoor);

                    var diff = HintingSettings.GetInstance().GetStemOffset();
                    var correctStart = false;
                    if (Math.Abs(startCoor - startCoorPix) < Math.Abs(endCoor - endCoorPix))
                    {
                        if (arbitraryCurve.GetExtent() < 0)
                            diff = -diff;

                        arbitraryCurve.SetStart(bounds * startCoorPix / unitsPerInch + diff);
                        arbitraryCurve.SetWidth(arbitraryCurve.GetEnd() - arbitraryCurve.GetStart());

                        correctStart = true;
                    }
                    else
                    {
                        if (arbitraryCurve.GetExtent() > 0)
                            diff = -diff;

                        arbitraryCurve.SetStart(bounds * endCoorPix / unitsPerInch - arbitraryCurve.GetExtent() + diff);
                        arbitraryCurve.SetWidth(arbitraryCurve.GetEnd() - arbitraryCurve.GetStart());

                        correctStart = false;
                    }

                    if (HintingSettings.GetInstance().GetSnapStemWidth() && Math.Abs(arbitraryCurve.GetWidth()) > boundsAsBitmap)
                    {
                        var pixels = (int)(arbitraryCurve.GetWidth() / boundsAsBitmap);
                        if (pixels > 0 && (arbitraryCurve.GetWidth() - pixels * boundsAsBitmap) < boundsAsBitmap / 2)
                        {
                            arbitraryCurve.SetEnd(pixels * boundsAsBitmap - HintingSettings.GetInstance().GetTolerance());
                            if (arbitraryCurve.GetWidth() < 0)
                                arbitraryCurve.SetEnd(-arbitraryCurve.GetExtent());

                            if (!correctStart)
                            {
                                var w = Math.Abs(arbitraryCurve.GetWidth() - arbitraryCurve.GetExtent());

                                arbitraryCurve.SetStart(arbitraryCurve.GetEnd() + (arbitraryCurve.GetWidth() > 0 ? w : -w));
                            }
                        }
                    }
                }
            }
        }
    }
}
