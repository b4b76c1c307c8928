/*
 * Writes brush objects as markup elements through a MarkupWriter, choosing the output by the brush
 * kind that GetFont reports. Solid colors and linear gradients without variation become native
 * elements with attributes and gradient stop children. Textures, hatches, path gradients and
 * varying linear gradients are turned into encoded image bytes and sent to the public
 * WriteImageBrush overload, which registers the bytes with the ImageLoader and writes viewbox,
 * viewport and tiling attributes. Path and linear gradients are rasterized with GDI+ brushes
 * cloned from the source brush, and each rendered bitmap gets a transform that puts it back in
 * place. The linear gradient conversion replaces the source brush's bounds for a while and sets
 * its bounds and transform back before returning.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using Matrix = System.Drawing.Drawing2D.Matrix;

internal static class BrushSerializer
{
    /// <summary>
    /// Writes one brush and returns after that single write; any other kind throws
    /// NotSupportedException. Path gradients are rasterized first, so they end up written the same
    /// way as texture brushes.
    /// </summary>
    internal static void WriteBrush(MarkupWriter writer, ImageLoader imageLoader, FontSource2 brush)
    {
        switch (brush.GetFont())
        {
            case BrushType.Solid:
                WriteSolidBrush(writer, (BrushSource) brush);
                return;
            case BrushType.Texture:
                WriteImageBrush(writer, imageLoader, (ImageBrush) brush);
                return;
            case BrushType.Hatch:
                WriteHatchBrush(writer, imageLoader, (HatchBrush) brush);
                return;
            case BrushType.LinearGradient:
                WriteLinearGradientBrush(writer, imageLoader, (LinearGradientShading) brush);
                return;
            case BrushType.PathGradient:
                WriteImageBrush(writer, imageLoader, ConvertToImageBrush((PathGradientBrush2) brush));
                return;
            default:
                throw new NotSupportedException(StringTable.Lookup(-823309265));
        }
    }

    /// <summary>
    /// Emits one image-brush element for bytes that are already encoded. The ImageLoader exports
    /// the bytes and supplies the resource name and the image size. The viewbox spans from 0,0 to
    /// the exported width and height.
    /// </summary>
    internal static void WriteImageBrush(MarkupWriter writer, ImageLoader imageLoader, Byte[] imageBytes, ImageData imageData, RectangleF bounds, WrapMode wrapMode, AffineMatrix2 transform, float scale)
    {
        ResourceEntry3 imageInfo = imageLoader.ExportBinary(imageBytes, imageData);

        writer.StartElement(StringTable.Lookup(-823304386));
        writer.WriteAttribute(StringTable.Lookup(-823304407), imageInfo.GetName());
        FontFile5 imageSize = imageInfo.GetCategory();
        RectangleF viewbox = new RectangleF(0, 0, Convert.ToSingle(EnumConverter.ToValue(imageSize.GetWidth())), Convert.ToSingle(EnumConverter.ToValue(imageSize.GetHeight())));
        writer.WriteValueAttribute(StringTable.Lookup(-823304229), viewbox);

        // The viewport starts from bounds, mapped through imageData only when that is non-empty,
        // and any width or height that is zero or negative falls back to the image size. For
        // example, hatch brushes pass RectangleF.Empty, so their viewport becomes
        // 0,0,imageWidth,imageHeight.
        RectangleF v = (ImageData.IsNullOrEmpty(imageData) ? bounds : imageData.TransformRectangle(bounds));
        RectangleF viewport = new RectangleF(v.X, v.Y, v.Width > 0 ? v.Width : imageSize.GetWidth(), v.Height > 0 ? v.Height : imageSize.GetHeight());
        writer.WriteValueAttribute(StringTable.Lookup(-823304247), viewport);
        writer.WriteAttribute(StringTable.Lookup(-823304194), StringTable.Lookup(-823304213));
        writer.WriteAttribute(StringTable.Lookup(-823304296), StringTable.Lookup(-823304213));
        // The transform attribute is optional; hatch brushes pass null and skip it.
        if (transform != null)
        {
            writer.WriteValueAttribute(StringTable.Lookup(-823304316), transform);
        }
        writer.WriteAttribute(StringTable.Lookup(-823304268), EnumConverter.ToValue(wrapMode));
        // Single.MinValue marks "no scale" and must be tested separately, because it is also below
        // 1. Only scales below 1 are written: 0.5 is written, while 1 or 2 is left out.
        if (scale != Single.MinValue && scale < 1)
        {
            writer.WriteFloatAttribute(StringTable.Lookup(-823304283), scale);
        }
        writer.EndElement();
    }

    /// <summary>
    /// A solid brush is a single element with one color attribute and no children.
    /// </summary>
    private static void WriteSolidBrush(MarkupWriter writer, BrushSource brush)
    {
        writer.StartElement(StringTable.Lookup(-823305125));
        writer.WriteValueAttribute(StringTable.Lookup(-823305151), brush.GetColor());
        writer.EndElement();
    }

    private static void WriteLinearGradientBrush(MarkupWriter writer, ImageLoader imageLoader, LinearGradientShading brush)
    {
        // A nonzero variation value cannot be written as a plain gradient element, so the gradient
        // is rendered to a bitmap. It is written only if it has non-empty bounds, since the
        // bitmap is sized from them. Otherwise nothing is written at all.
        if (!(brush.GetGradientVariation().Equals(0d)))
        {
            if (!brush.GetBounds().IsEmpty)
            {
                ImageBrush imageBrush = ConvertToImageBrush(brush);
                WriteImageBrush(writer, imageLoader, imageBrush);
            }
            return;
        }
        else
        {
            // Native gradient element; its first attribute gets the same looked-up value that
            // WriteImageBrush writes twice.
            writer.StartElement(StringTable.Lookup(-823305099));
            writer.WriteAttribute(StringTable.Lookup(-823305185), StringTable.Lookup(-823304213));
            // PointF.IsEmpty is true only at (0,0), so a start or end at the origin counts as
            // missing. In that case the gradient runs horizontally along the top edge of the
            // bounds; bounds 10,20,100,50 give start (10,20) and end (110,20).
            if (!brush.GetStartPoint().IsEmpty && !brush.GetEndPoint().IsEmpty)
            {
                writer.WriteValueAttribute(StringTable.Lookup(-823305207), brush.GetStartPoint().X, brush.GetStartPoint().Y);
                writer.WriteValueAttribute(StringTable.Lookup(-823305160), brush.GetEndPoint().X, brush.GetEndPoint().Y);
            }
            else
            {
                writer.WriteValueAttribute(StringTable.Lookup(-823305207), brush.GetBounds().X, brush.GetBounds().Y);
                writer.WriteValueAttribute(StringTable.Lookup(-823305160), brush.GetBounds().Right, brush.GetBounds().Top);
            }
            // Wrap modes map to three spread values: TileFlipX, Clamp, and one shared value for
            // every other mode (Tile, TileFlipY, TileFlipXY).
            if (brush.GetWrapMode() == WrapMode.TileFlipX)
            {
                writer.WriteAttribute(StringTable.Lookup(-823305175), StringTable.Lookup(-823304998));
            }
            else if (brush.GetWrapMode() == WrapMode.Clamp)
            {
                writer.WriteAttribute(StringTable.Lookup(-823305175), StringTable.Lookup(-823305016));
            }
            else
            {
                writer.WriteAttribute(StringTable.Lookup(-823305175), StringTable.Lookup(-823305022));
            }
            if (brush.GetTransform() != null)
            {
                writer.WriteValueAttribute(StringTable.Lookup(-823304316), brush.GetTransform());
            }
            // Child element holding the stops; it is closed by the first of the two EndElement
            // calls below, and the second closes the gradient element.
            writer.StartElement(StringTable.Lookup(-823304975));
            // With no explicit stops, two stops are built from the start and end colors at offsets
            // 0 and 1.
            if (brush.GetGradientStops().Length == 0)
            {
                WriteGradientStop(writer, brush.GetStartColor(), 0f);
                WriteGradientStop(writer, brush.GetEndColor(), 1f);
            }
            else
            {
                foreach (ColorStop stopItem in brush.GetGradientStops())
                {
                    WriteGradientStop(writer, stopItem.GetColor(), stopItem.GetOffset());
                }
            }
            writer.EndElement();
            writer.EndElement();
        }
    }

    /// <summary>
    /// Writes one stop element with a color and an offset; offsets are written as given, with no
    /// clamping or sorting.
    /// </summary>
    private static void WriteGradientStop(MarkupWriter writer, Color2 color, float offset)
    {
        writer.StartElement(StringTable.Lookup(-823305079));
        writer.WriteValueAttribute(StringTable.Lookup(-823305151), color);
        writer.WriteFloatAttribute(StringTable.Lookup(-823305030), offset);
        writer.EndElement();
    }

    private static void WriteHatchBrush(MarkupWriter writer, ImageLoader imageLoader, HatchBrush brush)
    {
        // The hatch pattern becomes tile bytes. The image is then written with no image data,
        // empty bounds so the viewport falls back to the tile size, Tile wrapping, no transform
        // and the hatch brush's scale.
        Byte[] tileByteArray = HatchImageEncoder.Encode(brush);

        WriteImageBrush(writer, imageLoader, tileByteArray, null, RectangleF.Empty, WrapMode.Tile, null, brush.GetScale());
    }

    private static void WriteImageBrush(MarkupWriter writer, ImageLoader imageLoader, ImageBrush brush)
    {
        // Renders the image brush into a canvas and re-encodes it. The pixel size of the encoded
        // result gives bounds anchored at 0,0.
        using (BitmapCanvas image = new BitmapCanvas(brush, false))
        {
            Byte[] imageData = BitmapEncoder.Encode(image);
            FontFile5 imageInfo = ImageInspector.GetImageInfo(imageData);
            RectangleF imageBounds = new RectangleF(0, 0, imageInfo.GetPixelWidth(), imageInfo.GetPixelHeight());
            WriteImageBrush(writer, imageLoader, imageData, null, imageBounds, brush.GetWrapMode(), brush.GetTransform().Clone(), brush.GetScale());
        }
    }

    private static ImageBrush ConvertToImageBrush(PathGradientBrush2 brush)
    {
        // The bitmap is sized to the path's bounding box, cut to whole pixels by the int casts, so
        // a width of 40.7 gives 40.
        BoundsCalculator boundsCalculator = new BoundsCalculator();
        RectangleF areaEnclosingPath = boundsCalculator.CalculateBounds(brush.GetPath());
        // Replace the path gradient with an image covering the area enclosing its path.
        using (BitmapCanvas image = new BitmapCanvas((int)areaEnclosingPath.Width, (int)areaEnclosingPath.Height))
        {
            // The GDI+ transform is read before it is overwritten, so it can be reapplied to the
            // resulting image brush.
            using (PathGradientBrush gdiBrush = (PathGradientBrush) BrushCloner.CreateBrush(brush, true))
            {
                AffineMatrix2 transformInBrush = MatrixConverter.Convert(gdiBrush.Transform);
                // The path is drawn into a bitmap whose origin is the top-left of the path bounds,
                // so the offset is subtracted here and added back below with a prepended
                // translation.
                gdiBrush.Transform = new Matrix(1, 0, 0, 1, -areaEnclosingPath.Left,
                    -areaEnclosingPath.Top);
                using (CanvasGraphics graphics = new CanvasGraphics(image))
                {
                    graphics.GetGraphics().FillRectangle(gdiBrush, 0, 0, image.GetWidth(), image.GetHeight());
                }
                using (MemoryStream m = new MemoryStream())
                {
                    // The rendered bitmap is saved as BMP, and those bytes become the new image
                    // brush.
                    image.Save((Stream) m, ImageFormat2.Bmp);
                    Byte[] imageData = m.ToArray();
                    ImageBrush z = new ImageBrush(imageData);
                    z.SetTransform(transformInBrush);
                    // Prepending means the bitmap is first moved to the path bounds' top-left and
                    // then the original brush transform is applied; bounds at (30,15) put bitmap
                    // pixel (0,0) at (30,15) before that transform.
                    z.GetTransform().MultiplyWithOrder(new AffineMatrix2(1, 0, 0, 1,
                        areaEnclosingPath.Left,
                        areaEnclosingPath.Top), MatrixOrder.Prepend);
                    z.SetWrapMode(brush.GetWrapMode());
                    return z;
                }
            }
        }
    }

    private static ImageBrush ConvertToImageBrush(LinearGradientShading brush)
    {
        // Replace the gradient with a covering image of the same size and position and a positioning matrix.

        // Round bounds outward, so that the rendered area is a little bit larger than the gradient area.
        LinearGradientShading b = brush;
        RectangleF imageBounds = b.GetBounds();
        AffineMatrix2 oldBrushMatrix = b.GetTransform();
        // For example, bounds 2.5,3.2,10.4,5.1 round to 2,3,11,6.
        RectangleF roundedBounds = new RectangleF((float)Math.Floor(imageBounds.X), (float)Math.Floor(imageBounds.Y),
            (float)Math.Ceiling(imageBounds.Width), (float)Math.Ceiling(imageBounds.Height));

        float xScale;
        float yScale;
        // yScale stays 1 throughout; only the horizontal size can be widened below.
        xScale = yScale = 1;

        using (LinearGradientBrush linearBrush = (LinearGradientBrush) BrushCloner.CreateBrush(b, true))
        {
            // The top edge is measured before and after the brush transform. If the transform
            // lengthens it, the bitmap is widened to the transformed length, and xScale records
            // the factor that maps it back. For example, width 10 with an x scale of 2 gives a
            // transformed length of 20, a bitmap width of 20 and xScale 0.5.
            PointF[] points = new[]
            {
                new PointF(roundedBounds.Left, roundedBounds.Top), new PointF(roundedBounds.Right, roundedBounds.Top)
            };
            double originalWidth = Distance(points[0], points[1]);
            linearBrush.Transform.TransformPoints(points);
            double transformedWidth = Distance(points[0], points[1]);
            if (originalWidth < transformedWidth)
            {
                roundedBounds = new RectangleF((float)Math.Floor(imageBounds.X), (float)Math.Floor(imageBounds.Y),
                    (float)Math.Ceiling(transformedWidth), (float)Math.Ceiling(imageBounds.Height));
                xScale = imageBounds.Width / roundedBounds.Width;
            }
        }

        // The rounded or widened bounds are set so the cloned GDI+ brush covers the whole bitmap;
        // the original bounds are set back before returning.
        b.SetBounds(roundedBounds);
        using (BitmapCanvas image = new BitmapCanvas((int)roundedBounds.Width, (int)roundedBounds.Height))
        {
            using (CanvasGraphics graphics = new CanvasGraphics(image))
            {
                using (LinearGradientBrush gdiBrush = (LinearGradientBrush) BrushCloner.CreateBrush(b, true))
                {
                    using (MemoryStream m = new MemoryStream())
                    {
                        AffineMatrix2 transformInBrush = MatrixConverter.Convert(gdiBrush.Transform);
                        // The transform is cleared so the gradient is drawn in bitmap space; the
                        // captured transform goes into the image brush instead.
                        gdiBrush.Transform = new Matrix();
                        graphics.GetGraphics().FillRectangle(gdiBrush, 0, 0, image.GetWidth(), image.GetHeight());
                        image.Save((Stream) m, ImageFormat2.Bmp);
                        ImageBrush z = new ImageBrush(m.ToArray());
                        // Appended in order: the brush transform, a shift to the rounded origin, a
                        // scale by 1/xScale and 1/yScale, and a shift by the negative original
                        // origin. With both scales at 1, the net extra shift for rounded origin
                        // (2,3) and original (2.5,3.2) is (-0.5,-0.2).
                        transformInBrush.TranslateWithOrder(roundedBounds.X, roundedBounds.Y, MatrixOrder.Append);
                        transformInBrush.ScaleWithOrder(1/xScale, 1/yScale, MatrixOrder.Append);
                        transformInBrush.TranslateWithOrder(-imageBounds.X, -imageBounds.Y, MatrixOrder.Append);
                        z.SetTransform(transformInBrush);
                        // The caller's brush gets its own transform and bounds back after the
                        // temporary change.
                        b.SetTransform(oldBrushMatrix);
                        b.SetBounds(imageBounds);
                        return z;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Straight-line distance between the two points, computed in double.
    /// </summary>
    private static double Distance(PointF a, PointF b)
    {
        double deltaX = a.X - b.X;
        double deltaY = a.Y - b.Y;
        return Math.Sqrt(deltaX * deltaX + deltaY * deltaY);
    }
}
