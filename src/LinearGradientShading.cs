using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;

internal sealed class LinearGradientShading : ShadingBase
{
    // Start point.
    private PointF startPoint = PointF.Empty;

    // End point.
    private PointF endPoint = PointF.Empty;

    // Gradient spread method.
    private Aspose.Foundation.Drawing.GradientSpreadMethod gradientSpreadMethod;

    // Gamma correction flag.
    private bool gammaCorrection;

    // Start color value.
    private Color2 startColor;

    // End color value.
    private Color2 endColor;

    // Area the gradient covers.
    private RectangleF bounds = RectangleF.Empty;

    // Angle of the gradient axis, in degrees; 0 runs along the top edge of the bounds.
    private double gradientVariation;

    // Whether the angle is measured in the bounds' own proportions (scaled with them) rather than
    // in plain page units.
    private bool angleScalable;

    /// <summary>
    /// Creates new object for the specified start and end points and with start and end colors.
    /// </summary>
    /// <param name="startPoint">The start gradient point.</param>
    /// <param name="endPoint">The end gradient point.</param>
    /// <param name="startColor">The start color.</param>
    /// <param name="endColor">The end color.</param>
    internal LinearGradientShading(
       PointF startPoint,
       PointF endPoint,
       Color2 startColor,
       Color2 endColor)
        : base(BrushType.LinearGradient)
    {
        SetStartPoint(startPoint);
        SetEndPoint(endPoint);
        SetStartColor(startColor);
        SetEndColor(endColor);
    }

    /// <summary>
    /// Creates a gradient over the given bounds whose axis is set by an angle instead of end points;
    /// the points stay empty and the colors unset until they are given.
    /// </summary>
    /// <param name="bounds">The area the gradient covers.</param>
    /// <param name="angle">The angle of the gradient axis, in degrees.</param>
    /// <param name="angleScalable">Whether the angle is scaled with the bounds' proportions.</param>
    internal LinearGradientShading(RectangleF bounds, double angle, bool angleScalable)
        : base(BrushType.LinearGradient)
    {
        SetBounds(bounds);
        gradientVariation = angle;
        this.angleScalable = angleScalable;
    }

    internal PointF GetStartPoint()
    {
        return startPoint;
    }

    internal void SetStartPoint(PointF value)
    {
        startPoint = value;
    }

    internal PointF GetEndPoint()
    {
        return endPoint;
    }

    internal void SetEndPoint(PointF value)
    {
        endPoint = value;
    }

    internal Color2 GetStartColor()
    {
        return startColor;
    }

    /// <summary>
    /// Sets a start color.
    /// </summary>
    /// <exception cref="System.ArgumentNullException">If value is null.</exception>
    internal void SetStartColor(Color2 value)
    {
        if (value == null)
        {
            throw new System.ArgumentNullException(StringTable.Lookup(-823224789));
        }
        startColor = value;
    }

    internal Color2 GetEndColor()
    {
        return endColor;
    }

    /// <summary>
    /// Sets an end color.
    /// </summary>
    /// <exception cref="System.ArgumentNullException">If value is null.</exception>
    internal void SetEndColor(Color2 value)
    {
        if (value == null)
        {
            throw new System.ArgumentNullException(StringTable.Lookup(-823224612));
        }
        endColor = value;
    }

    internal Aspose.Foundation.Drawing.GradientSpreadMethod GetSpreadMethod()
    {
        return gradientSpreadMethod;
    }

    internal void SetSpreadMethod(Aspose.Foundation.Drawing.GradientSpreadMethod value)
    {
        gradientSpreadMethod = value;
    }

    internal bool GetGammaCorrection()
    {
        return gammaCorrection;
    }

    internal void SetGammaCorrection(bool value)
    {
        gammaCorrection = value;
    }

    internal RectangleF GetBounds()
    {
        return bounds;
    }

    internal void SetBounds(RectangleF value)
    {
        bounds = value;
    }

    internal bool IsAngleScalable()
    {
        return angleScalable;
    }

    internal double GetGradientVariation()
    {
        return gradientVariation;
    }

    /// <summary>
    /// Creates a copy of this shading with its scale multiplied by the given factor.
    /// </summary>
    internal LinearGradientShading CreateScaledShading(float factor)
    {
        LinearGradientShading linearGradientBrushCopy = new LinearGradientShading(
           new PointF(GetStartPoint().X, GetStartPoint().Y),
           new PointF(GetEndPoint().X, GetEndPoint().Y),
           startColor,
           endColor);
        linearGradientBrushCopy.SetGradientStops(GetGradientStops());
        linearGradientBrushCopy.SetMappingMode(GetMappingMode());
        linearGradientBrushCopy.SetInterpolationMode(GetInterpolationMode());
        linearGradientBrushCopy.SetTransform(GetTransform());
        linearGradientBrushCopy.SetViewbox(GetViewbox());
        linearGradientBrushCopy.SetScale(linearGradientBrushCopy.GetScale() * factor);
        return linearGradientBrushCopy;
    }

    /// <summary>
    /// Renders the gradient into an image brush that covers the given path.
    /// </summary>
    internal ImageBrush BuildPatternShading(PathAnchor anchor, float opacity)
    {
        // The image covers the bounds of the path, and all gradient points are moved into that
        // space below.
        RectangleF imageRect = new BoundsCalculator().CalculateBounds(anchor.GetPath());

        ColorStop[] gradientStops = new ColorStop[GetGradientStops().Length];
        for (int i = 0; i < GetGradientStops().Length; i++)
        {
            Color2 stopColor = GetGradientStops()[i].GetColor();
            // Each stop's alpha is scaled by the opacity and truncated; an alpha of 255 at opacity
            // 0.5 gives 127.
            gradientStops[i] = new ColorStop(
                Color2.FromArgb((int)(stopColor.GetAlpha() * opacity), stopColor.GetRed(), stopColor.GetGreen(), stopColor.GetBlue()),
                GetGradientStops()[i].GetOffset());
        }

        RectangleF miniRect = new RectangleF(0, 0, imageRect.Width, imageRect.Height);

        PointF sp = GetStartPoint();
        PointF ep = GetEndPoint();

        if (GetTransform() != null)
        {
            sp = GetTransform().TransformPoint(GetStartPoint());
            ep = GetTransform().TransformPoint(GetEndPoint());
        }
        sp = new PointF(sp.X - imageRect.X, sp.Y - imageRect.Y);
        ep = new PointF(ep.X - imageRect.X, ep.Y - imageRect.Y);

        // This is the slope angle of the gradient axis, limited to -90 to 90 degrees. When the
        // start and end X values are equal, the division gives an infinity or NaN.
        float angle = (float)Math.Atan((ep.Y - sp.Y) / (ep.X - sp.X));

        // The points are rotated by minus the angle, so the axis lies along X; sx and ex are
        // positions on it and sy is the shared offset across it.
        float sx = (float)(sp.X * Math.Cos(angle) + sp.Y * Math.Sin(angle));
        float sy = (float)(-sp.X * Math.Sin(angle) + sp.Y * Math.Cos(angle));
        float ex = (float)(ep.X * Math.Cos(angle) + ep.Y * Math.Sin(angle));

        if (GetSpreadMethod() != Aspose.Foundation.Drawing.GradientSpreadMethod.Pad)
        {
            // Repeat and reflect modes draw one period, one pixel high, which the brush then
            // tiles.
            miniRect = RectangleF.FromLTRB(0f, 0f, ex - sx, 1f);

            using (BitmapCanvas mbmp = new BitmapCanvas((int)Math.Ceiling(Math.Abs(miniRect.Width)), (int)Math.Ceiling(miniRect.Height)))
            using (CanvasGraphics gr = new CanvasGraphics(mbmp))
            using (System.Drawing.Drawing2D.LinearGradientBrush lgBrush =
                new System.Drawing.Drawing2D.LinearGradientBrush(
                    new PointF(-1, 0),
                    new PointF(miniRect.Width - 1, 1),
                    Color.Red,
                    Color.Blue)
            )
            using (MemoryStream ms = new MemoryStream())
            {
                // The red and blue colors are replaced by this blend; the blend positions are the
                // stop offsets.
                ColorBlend colorBlending = new ColorBlend(gradientStops.Length);
                for (int stopIndex = 0; stopIndex < gradientStops.Length; stopIndex++)
                {
                    colorBlending.Colors[stopIndex] = gradientStops[stopIndex].GetColor().ToColor();
                    colorBlending.Positions[stopIndex] = gradientStops[stopIndex].GetOffset();
                }
                lgBrush.InterpolationColors = colorBlending;
                lgBrush.GammaCorrection = GetGammaCorrection();
                gr.GetGraphics().FillRectangle(lgBrush, 0f, 0f, Math.Abs(miniRect.Width), miniRect.Height);

                mbmp.Save(ms, ImageFormat2.Bmp);

                ImageBrush bitmap = new ImageBrush(ms.ToArray());

                // Rotating the strip back by the angle lines it up with the gradient axis again.
                bitmap.SetTransform(new AffineMatrix2((float)Math.Cos(angle), (float)Math.Sin(angle), -(float)Math.Sin(angle), (float)Math.Cos(angle), 0f, 0f));
                bitmap.GetTransform().Translate(Math.Min(sx, ex), sy);
                bitmap.SetScale(GetScale());
                bitmap.SetWrapMode(WrapMode.Tile);
                if (GetSpreadMethod() == Aspose.Foundation.Drawing.GradientSpreadMethod.Reflect)
                {
                    bitmap.SetWrapMode(WrapMode.TileFlipX);
                }

                return bitmap;
            }
        }

        // Line through the start point
        PointF v = new PointF(-(sp.Y - ep.Y), sp.X - ep.X);
        float v1 = v.Y;
        float v2 = -v.X;
        float v3 = v.X * sp.Y - v.Y * sp.X;

        // Line through the end point
        float w1 = v.Y;
        float w2 = -v.X;
        float w3 = v.X * ep.Y - v.Y * ep.X;

        // side of the end line on which the start point lies
        int stopPointSign = Math.Sign(w1 * sp.X + w2 * sp.Y + w3);
        int stopPointSignOpposite = -stopPointSign;

        // define points on the edge of a miniRect
        PointF[] vertInMiniRectSpaceList = GetVertsFromRectangle(miniRect);

        // max distance in the v - direction
        float v_dist = 0;

        // max distance in the w - direction
        float w_dist = 0;

        // looking for v_dist, w_dist as distance between the v or w
        // and the most distant point that is on the stopPoint side of the respectively v or w
        foreach (PointF vertInMiniRectSpace in vertInMiniRectSpaceList)
        {
            // For each corner the distance beyond the start line is measured, which is the length
            // the first color must fill.
            if (Math.Sign(v1 * vertInMiniRectSpace.X + v2 * vertInMiniRectSpace.Y + v3) * stopPointSign > 0)
                v_dist = (float)Math.Max(v_dist, Math.Abs(v1 * vertInMiniRectSpace.X + v2 * vertInMiniRectSpace.Y + v3) / Math.Sqrt(v1 * v1 + v2 * v2));
            if (Math.Sign(w1 * vertInMiniRectSpace.X + w2 * vertInMiniRectSpace.Y + w3) * stopPointSignOpposite > 0)
                w_dist = (float)Math.Max(w_dist, Math.Abs(w1 * vertInMiniRectSpace.X + w2 * vertInMiniRectSpace.Y + w3) / Math.Sqrt(w1 * w1 + w2 * w2));
        }
        // When no corner lies beyond a line, the value becomes the largest negative distance, so
        // the strip is shortened.
        if (v_dist == 0)
        {
            v_dist = float.MinValue;
            foreach (PointF vertInMiniRectSpace in vertInMiniRectSpaceList)
                if (Math.Sign(v1 * vertInMiniRectSpace.X + v2 * vertInMiniRectSpace.Y + v3) * stopPointSign <= 0)
                    v_dist = (float)Math.Max(v_dist, -Math.Abs(v1 * vertInMiniRectSpace.X + v2 * vertInMiniRectSpace.Y + v3) / Math.Sqrt(v1 * v1 + v2 * v2));
        }

        if (w_dist == 0)
        {
            w_dist = float.MinValue;
            foreach (PointF vertInMiniRectSpace in vertInMiniRectSpaceList)
                if (Math.Sign(w1 * vertInMiniRectSpace.X + w2 * vertInMiniRectSpace.Y + w3) * stopPointSignOpposite <= 0)
                    w_dist = (float)Math.Max(w_dist, -Math.Abs(w1 * vertInMiniRectSpace.X + w2 * vertInMiniRectSpace.Y + w3) / Math.Sqrt(w1 * w1 + w2 * w2));
        }
        //calculate miniRect width to include v_dist and w_dist and save stopPoints positions on width
        miniRect = RectangleF.FromLTRB(0f, 0f, v_dist + Math.Abs(sx - ex) + w_dist, 1f);

        float scaleFactor = 1f;
        // A negative angle mirrors the strip through a negative factor; its size is used for the
        // width.
        if (angle < 0f) scaleFactor = -1f;

        // A strip shorter than the stop count is drawn ten times wider so that every stop gets
        // pixels; for example 3 stops on a 2 unit strip give 20 units.
        if (miniRect.Width < gradientStops.Length) scaleFactor *= 10f;

        miniRect = RectangleF.FromLTRB(0f, 0f, miniRect.Width * Math.Abs(scaleFactor), 1f);

        using (BitmapCanvas miniBitmap = new BitmapCanvas((int)Math.Ceiling(miniRect.Width), (int)Math.Ceiling(miniRect.Height)))
        using (CanvasGraphics g = new CanvasGraphics(miniBitmap))
        using (System.Drawing.Drawing2D.LinearGradientBrush lgBrush =
                new System.Drawing.Drawing2D.LinearGradientBrush(
                    new PointF(Math.Min(sx * scaleFactor, ex * scaleFactor), 0),
                    new PointF(Math.Max(sx * scaleFactor, ex * scaleFactor), miniRect.Height),
                    Color.Red,
                    Color.Blue)
            )
        using (MemoryStream ms = new MemoryStream())
        {
            // When the strip is mirrored or runs from right to left, the stops are reversed and
            // their offsets become 1 - offset, so the colors stay in order.
            if (scaleFactor < 0 || sx > ex)
            {
                List<ColorStop> modifiedArray = new List<ColorStop>();
                for (int stopIndex = gradientStops.Length - 1; stopIndex >= 0; stopIndex--)
                {
                    modifiedArray.Add(
                        new ColorStop(
                            gradientStops[stopIndex].GetColor(),
                            1 - gradientStops[stopIndex].GetOffset()));
                }
                gradientStops = modifiedArray.ToArray();
            }

            ColorBlend colorBlending = new ColorBlend(gradientStops.Length);
            for (int stopIndex = 0; stopIndex < gradientStops.Length; stopIndex++)
            {
                colorBlending.Colors[stopIndex] = gradientStops[stopIndex].GetColor().ToColor();
                colorBlending.Positions[stopIndex] = gradientStops[stopIndex].GetOffset();
            }
            lgBrush.InterpolationColors = colorBlending;
            lgBrush.GammaCorrection = GetGammaCorrection();
            g.GetGraphics().FillRectangle(
                lgBrush,
                Math.Min(sx * scaleFactor, ex * scaleFactor), 0,
                Math.Max(sx * scaleFactor, ex * scaleFactor) - Math.Min(sx * scaleFactor, ex * scaleFactor),
                miniRect.Height);

            // Outside the axis the first and last colors are filled flat, as pad mode requires.
            g.GetGraphics().FillRectangle(
                new System.Drawing.SolidBrush(colorBlending.Colors[0]),
                0, 0,
                Math.Min(sx * scaleFactor, ex * scaleFactor), miniRect.Height
            );

            g.GetGraphics().FillRectangle(
                new System.Drawing.SolidBrush(colorBlending.Colors[colorBlending.Colors.Length - 1]),
                Math.Max(sx * scaleFactor, ex * scaleFactor), 0,
                miniRect.Width - Math.Max(sx * scaleFactor, ex * scaleFactor),
                miniRect.Height
            );

            miniBitmap.Save(ms, ImageFormat2.Bmp);

            ImageBrush imageEntry = new ImageBrush(ms.ToArray());

            // The half-pixel and scale corrections are divided by the same factor that enlarged
            // the strip.
            imageEntry.SetTransform(new AffineMatrix2(
                          (float)Math.Cos(angle), (float)Math.Sin(angle),
                          -(float)Math.Sin(angle), (float)Math.Cos(angle),
                          imageRect.X - 0.5f / scaleFactor, imageRect.Y));

            // we need to add width because by conversion of the vector image back
            // into raster picture some last pixels can be trimmed
            imageEntry.GetTransform().ScaleWithOrder(1f / scaleFactor * (imageRect.Width + 1.5F / scaleFactor) / imageRect.Width, 1f, MatrixOrder.Prepend);

            imageEntry.SetScale(GetScale());
            imageEntry.SetWrapMode(WrapMode.Tile);
            return imageEntry;
        }
    }

    static PointF[] GetVertsFromRectangle(RectangleF rect)
    {
        PointF[] vertInMiniRectSpaceList = new PointF[4];
        vertInMiniRectSpaceList[0] = new PointF(rect.Left, rect.Top);
        vertInMiniRectSpaceList[1] = new PointF(rect.Left, rect.Bottom);
        vertInMiniRectSpaceList[2] = new PointF(rect.Right, rect.Top);
        vertInMiniRectSpaceList[3] = new PointF(rect.Right, rect.Bottom);
        return vertInMiniRectSpaceList;
    }
}
