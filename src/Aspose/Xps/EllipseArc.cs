/*
 * Models an arc of an axis-aligned ellipse, given by its bounding rectangle and by start and sweep
 * angles in degrees, and turns it into cubic Bézier pieces. Segments splits the sweep into steps
 * of at most maxAngle. CreateSegment turns each step into a start point, an end point and two
 * control points. PointAtAngle uses ToParametricAngle to place a geometric angle on the ellipse.
 * Every query reads the current location and size, so a setter call changes all later results.
 */
using System;
using System.Drawing;
using System.Linq;
namespace Aspose.Xps
{
    internal sealed class EllipseArc
    {
        private double startAngle;
        private double sweepAngle;
        /// <summary>
        /// Top-left corner of the bounding rectangle; the center is always derived from this and
        /// the size, never stored.
        /// </summary>
        private PointF location = PointF.Empty;
        private SizeF size = SizeF.Empty;
        public EllipseArc()
        {
        }
        public EllipseArc(RectangleF bounds, double startAngle, double sweepAngle)
        {
            location = bounds.Location;
            size = bounds.Size;
            this.startAngle = startAngle;
            this.sweepAngle = sweepAngle;
        }
        /// <summary>
        /// Covers the full ellipse: start 0 and sweep 360 degrees.
        /// </summary>
        public EllipseArc(RectangleF bounds)
            : this(bounds, 0d, 360d)
        {
        }
        public PointF StartPoint()
        {
            return PointAtAngle(AngleMath.ToRadians(GetStartAngle()));
        }
        public PointF EndPoint()
        {
            return PointAtAngle(AngleMath.ToRadians(GetStartAngle() + GetSweepAngle()));
        }
        public ControlPointSet[] DefaultSegments()
        {
            return Segments(45f);
        }
        public ControlPointSet[] Segments(float maxAngle)
        {
            // Counts whole steps, plus one for any remainder. A sweep of 100 with maxAngle 45
            // gives 2, then 3. A zero sweep gives 0 and an empty array.
            int count = (int)(System.Math.Abs(GetSweepAngle()) / maxAngle);
            if (GetSweepAngle() % maxAngle != 0d)
            {
                count++;
            }
            // Caps the count at one full turn, so 45 allows at most 8 segments. A sweep of 400
            // gives 9, which is cut to 8 steps covering 360.
            count = System.Math.Min(count, (int)(360f / maxAngle));
            double angle;
            int i;
            double step;
            ControlPointSet[] segments = new ControlPointSet[count];
            angle = GetStartAngle();
            double sign = System.Math.Sign(GetSweepAngle());
            for (i = 0; i < count; i++)
            {
                // Each step is maxAngle or what remains to the end angle, whichever is smaller;
                // for 100 this gives 45, 45, 10. The sign then makes negative sweeps walk
                // backwards.
                step = System.Math.Min((double)maxAngle, System.Math.Abs(GetStartAngle() + GetSweepAngle() - angle));
                step *= sign;
                segments[i] = CreateSegment(angle, step);
                angle += step;
            }
            return segments;
        }
        private ControlPointSet CreateSegment(double start, double sweep)
        {
            start = AngleMath.ToRadians(start);
            sweep = AngleMath.ToRadians(sweep);
            double alpha;
            // Tangents are taken in parametric angles because the ellipse derivative (-a·sin η,
            // b·cos η) is expressed in η.
            double eta1 = ToParametricAngle(start);
            double eta2 = ToParametricAngle(start + sweep);
            double delta = eta2 - eta1;
            PointF point;
            SizeF radii;
            double halfDelta = delta / 2d;
            // alpha scales the endpoint tangents in the cubic Bézier approximation of an
            // elliptical arc and depends only on the parametric span delta.
            alpha = System.Math.Sin(delta) * (System.Math.Sqrt(4d + 3d * System.Math.Pow(System.Math.Tan(halfDelta), 2d)) - 1d) / 3d;
            ControlPointSet segment;
            segment = new ControlPointSet();
            segment.SetStartPoint(PointAtAngle(start));
            segment.SetEndPoint(PointAtAngle(start + sweep));
            point = segment.GetStartPoint();
            double startX = point.X;
            double startFactorX = alpha;
            radii = GetHalfSize();
            // Control point 1 is the start point moved along the tangent at η1, scaled by alpha
            // and the half sizes. Control point 2 below moves back from the end point along the
            // tangent at η2.
            float control1X = (float)(startX - startFactorX * radii.Width * System.Math.Sin(eta1));
            point = segment.GetStartPoint();
            double startY = point.Y;
            double startFactorY = alpha;
            radii = GetHalfSize();
            segment.SetControlPoint1(new PointF(control1X, (float)(startY + startFactorY * radii.Height * System.Math.Cos(eta1))));
            point = segment.GetEndPoint();
            double endX = point.X;
            double endFactorX = alpha;
            radii = GetHalfSize();
            float control2X = (float)(endX + endFactorX * radii.Width * System.Math.Sin(eta2));
            point = segment.GetEndPoint();
            double endY = point.Y;
            double endFactorY = alpha;
            radii = GetHalfSize();
            segment.SetControlPoint2(new PointF(control2X, (float)(endY - endFactorY * radii.Height * System.Math.Cos(eta2))));
            return segment;
        }
        /// <summary>
        /// Y grows with sin η, so positive angles move toward larger Y values.
        /// </summary>
        private PointF PointAtAngle(double angle)
        {
            double eta = ToParametricAngle(angle);
            return new PointF((float)(GetCenter().X + GetHalfSize().Width * System.Math.Cos(eta)), (float)(GetCenter().Y + GetHalfSize().Height * System.Math.Sin(eta)));
        }
        /// <summary>
        /// Maps a geometric angle in radians to the parametric η at which (a·cos η, b·sin η) lies
        /// on the ray at that angle from the center, with a and b the half width and half height.
        /// For a circle η equals the angle.
        /// </summary>
        private double ToParametricAngle(double angle)
        {
            return System.Math.Atan2(1d / GetHalfSize().Height * System.Math.Sin(angle), 1d / GetHalfSize().Width * System.Math.Cos(angle));
        }
        public PointF GetLocation()
        {
            return location;
        }
        public void SetLocation(PointF value)
        {
            location = value;
        }
        public SizeF GetSize()
        {
            return size;
        }
        public void SetSize(SizeF value)
        {
            size = value;
        }
        public double GetStartAngle()
        {
            return startAngle;
        }
        public void SetStartAngle(double value)
        {
            startAngle = value;
        }
        public double GetSweepAngle()
        {
            return sweepAngle;
        }
        public void SetSweepAngle(double value)
        {
            sweepAngle = value;
        }
        public SizeF GetHalfSize()
        {
            return new SizeF(GetSize().Width / 2f, GetSize().Height / 2f);
        }
        /// <summary>
        /// Center is location plus half size: location (10,20) with size 40×30 gives (30,35).
        /// </summary>
        public PointF GetCenter()
        {
            return new PointF(GetLocation().X + GetHalfSize().Width, GetLocation().Y + GetHalfSize().Height);
        }
    }
}
