/*
 * Tests that the page's overloaded factory methods build paths, geometries, brushes, colours,
 * gradient stops and matrices, which are then nested, inserted, indexed and removed on the page. A
 * second test feeds the abbreviated path syntax through the geometry factory and checks each
 * figure and segment it produces, including the current point carried by relative commands. The
 * Points helper flattens a poly segment's points for comparison.
 */
using System;
using System.Drawing;
using Aspose.Xps.XpsModel;
using Xunit;

namespace Xps.Tests
{
    public class XpsModelTests
    {
        [Fact]
        public void PageFactoriesBuildElementsThatThePageHolds()
        {
            XpsPage page = new XpsPage(null, null, 816f, 1056f, "en");

            // Casting null to DocumentContext2 picks the overload that builds a canvas, not one of
            // the other single-argument AddElement overloads.
            XpsCanvas canvas = page.AddElement((DocumentContext2)null);
            XpsPath path = page.AddElement(null, page.AddElement(null, "M 0,0 L 100,0 100,50 Z"));
            path.Fill = page.AddElement(null, Color.FromArgb(255, 10, 20, 30));
            path.RenderTransform = page.AddElement(null, 2f, 0f, 0f, 2f, 5f, 6f);
            XpsLinearGradientBrush gradient = page.AddElement(null, new PointF(0f, 0f), new PointF(10f, 0f));
            gradient.GradientStops.Add(page.AddElement(null, page.AddElement(0.5f, 1f, 0f, 0f), 0.25f));
            path.Stroke = gradient;
            canvas.Append(path);
            page.AddElement(canvas);
            XpsPath second = page.AddElement(null, page.CreatePathGeometry(null));
            page.AddElement(0, second);

            Assert.Equal(2, page.Count);
            Assert.Same(second, page[0]);
            Assert.Same(canvas, page[1]);
            Assert.Same(path, canvas[0]);
            Assert.Single(path.Data.PathFigures);
            Assert.True(path.Data.PathFigures[0].IsClosed);
            // "L 100,0 100,50" becomes a single polyline segment holding both points, and the
            // trailing Z sets IsClosed.
            Assert.Equal(new[] { new PointF(100f, 0f), new PointF(100f, 50f) },
                ((XpsPolyLineSegment)path.Data.PathFigures[0].Segments[0]).GetPoints().ToArray());
            Assert.Equal(Color.FromArgb(255, 10, 20, 30), ((XpsSrgbColor)((XpsSolidColorBrush)path.Fill).Color).Color);
            Assert.Equal(new PointF(9f, 10f), path.RenderTransform.TransformPoint(new PointF(2f, 2f)));
            XpsMatrix turned = page.AddElement(null, 1f, 0f, 0f, 1f, 0f, 0f);
            // The identity times the 90-degree rotation leaves the rotation unchanged, so ToString
            // gives its six coefficients.
            turned.Multiply(page.AddElement(null, 0f, 1f, -1f, 0f, 0f, 0f));
            Assert.Equal("0,1,-1,0,0,0", turned.ToString());
            XpsScRgbColor stopColor = (XpsScRgbColor)((XpsLinearGradientBrush)path.Stroke).GradientStops[0].Color;
            Assert.Equal(0.5f, stopColor.A);
            Assert.Equal(0.25f, ((XpsLinearGradientBrush)path.Stroke).GradientStops[0].Offset);

            Assert.Same(second, page.RemoveElement(second));
            // Removing an element the page no longer holds returns null and does not throw.
            Assert.Null(page.RemoveElement(second));
            Assert.Same(canvas, page.RemoveElement(0));
            Assert.Equal(0, page.Count);
        }

        [Fact]
        public void AbbreviatedSyntaxParsesEveryCommand()
        {
            XpsPathGeometry geometry = new XpsPage(null, null, 100f, 100f, "en").AddElement(null,
                "F1 M 10,10 L 20,10 30,10 H 40 V 20 C 40,30 50,30 50,20 S 60,10 60,20 Q 70,30 80,20 A 5,5 0 1 0 90,20 Z " +
                "m 5,5 l 10,0 h 5 v 5 c 1,1 2,2 3,3 s 1,1 2,2 q 1,1 2,0 a 1,2 30 0 1 4,4 z l 1,1");

            // The F1 prefix selects the NonZero fill rule.
            Assert.Equal(XpsFillRule.NonZero, geometry.FillRule);
            Assert.Equal(3, geometry.PathFigures.Count);

            XpsPathFigure first = geometry.PathFigures[0];
            Assert.True(first.IsClosed);
            Assert.Equal(new PointF(10f, 10f), first.StartPoint);
            // Seven segments: the two-point L shares one polyline, then H, V, C, S, Q and A each
            // add one.
            Assert.Equal(7, first.Segments.Count);
            Assert.Equal(new[] { new PointF(20f, 10f), new PointF(30f, 10f) }, Points(first.Segments[0]));
            Assert.Equal(new[] { new PointF(40f, 10f) }, Points(first.Segments[1]));
            Assert.Equal(new[] { new PointF(40f, 20f) }, Points(first.Segments[2]));
            Assert.IsType<XpsPolyBezierSegment>(first.Segments[3]);
            // The smooth curve's first control point mirrors (50,30) about (50,20).
            Assert.Equal(new[] { new PointF(50f, 10f), new PointF(60f, 10f), new PointF(60f, 20f) }, Points(first.Segments[4]));
            Assert.IsType<XpsPolyQuadraticBezierSegment>(first.Segments[5]);
            XpsArcSegment arc = (XpsArcSegment)first.Segments[6];
            Assert.Equal(new PointF(90f, 20f), arc.Point);
            Assert.True(arc.IsLargeArc);
            Assert.Equal(XpsSweepDirection.Counterclockwise, arc.SweepDirection);

            // Relative commands start from the current point: after Z that is the closed figure's start.
            XpsPathFigure second = geometry.PathFigures[1];
            Assert.Equal(new PointF(15f, 15f), second.StartPoint);
            Assert.Equal(new[] { new PointF(25f, 15f) }, Points(second.Segments[0]));
            Assert.Equal(new[] { new PointF(30f, 15f) }, Points(second.Segments[1]));
            Assert.Equal(new[] { new PointF(30f, 20f) }, Points(second.Segments[2]));
            Assert.Equal(new[] { new PointF(31f, 21f), new PointF(32f, 22f), new PointF(33f, 23f) }, Points(second.Segments[3]));
            // From (33,23), s mirrors the previous control point (32,22) to (34,24), then adds 1,1
            // and 2,2 to reach (34,24) and (35,25).
            Assert.Equal(new[] { new PointF(34f, 24f), new PointF(34f, 24f), new PointF(35f, 25f) }, Points(second.Segments[4]));
            // q ends at (35,25)+(2,0) = (37,25), so the relative arc end 4,4 lands at (41,29).
            Assert.Equal(new PointF(41f, 29f), ((XpsArcSegment)second.Segments[6]).Point);
            Assert.Equal(XpsSweepDirection.Clockwise, ((XpsArcSegment)second.Segments[6]).SweepDirection);
            Assert.True(second.IsClosed);

            // Drawing on after a close starts a new figure at the closed figure's start point.
            Assert.Equal(new PointF(15f, 15f), geometry.PathFigures[2].StartPoint);
            Assert.Equal(new[] { new PointF(16f, 16f) }, Points(geometry.PathFigures[2].Segments[0]));

            // X is not a path command, so parsing raises ArgumentException.
            Assert.Throws<ArgumentException>(() => new XpsPage(null, null, 1f, 1f, "en").AddElement(null, "M 0,0 L 1,1 X 2,2"));
        }

        private static PointF[] Points(XpsPathSegment segment)
        {
            // The cast fails for arc segments, so call this only on poly segments.
            return ((XpsPathPolySegment)segment).GetPoints().ToArray();
        }
    }
}
