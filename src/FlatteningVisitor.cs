/*
 * Flattens transparency by rendering a page into a bitmap and baking the part that matters into an
 * image. A render of the page passes through the overridden Visit and Leave methods, which share
 * the stopped flag: once the target path or image is reached, every later overridden call returns
 * at once. The bitmap therefore holds only what precedes the target, the target included.
 * ProcessElement swaps a translucent solid or texture fill for such an image brush; ConvertToJpeg
 * returns a JPEG copy of an image tile.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;

internal sealed class FlatteningVisitor : RenderVisitorBase
{
	private ImageTile targetImage;
	private GlyphPath targetPath;
	private bool stopped;
	/// <summary>
	/// True from a path's Visit to its Leave, so the target path's own Leave still reaches the base
	/// class after stopped is set.
	/// </summary>
	internal bool isInside;

	public FlatteningVisitor() : base(null) { }

	public override void Visit(LineElement item)
	{
		if (stopped)
			return;
		base.Visit(item);
	}
	public override void Leave(AppearanceStream item)
	{
		if (stopped)
			return;
		base.Leave(item);
	}
	public override void Visit(AppearanceStream item)
	{
		if (stopped)
			return;
		base.Visit(item);
	}
	public override void Visit(ArcOperation item)
	{
		if (stopped)
			return;
		base.Visit(item);
	}
	public override void Visit(CheckBoxData item)
	{
		if (stopped)
			return;
		base.Visit(item);
	}
	public override void Visit(ResourceEntry4 item)
	{
		if (stopped)
			return;
		base.Visit(item);
	}
	public override void Visit(TextBlock2 item)
	{
		if (stopped)
			return;
		base.Visit(item);
	}
	public override void Visit(LabeledPoint2 item)
	{
		if (stopped)
			return;
		base.Visit(item);
	}
	public override void Leave(BoxSize item)
	{
		if (stopped)
			return;
		base.Leave(item);
	}
	public override void Visit(BoxSize item)
	{
		if (stopped)
			return;
		base.Visit(item);
	}
	public override void Leave(GlyphPath item)
	{
		if (stopped && !isInside)
			return;
		isInside = false;
		base.Leave(item);
	}
	public override void Leave(BezierSegment item)
	{
		if (stopped)
			return;
		base.Leave(item);
	}
	public override void Visit(BezierSegment item)
	{
		if (stopped)
			return;
		base.Visit(item);
	}
	/// <summary>
	/// Stopped is set before the base call, so the target path itself is passed on and only later
	/// calls stop.
	/// </summary>
	public override void Visit(GlyphPath item)
	{
		if (stopped)
			return;
		if (ReferenceEquals(item, targetPath))
			stopped = true;
		isInside = true;
		base.Visit(item);
	}
	public override void Visit(Polyline item)
	{
		if (stopped)
			return;
		base.Visit(item);
	}
	public override void Visit(QuadPath item)
	{
		if (stopped)
			return;
		base.Visit(item);
	}
	/// <summary>
	/// An image stops only after its base call, so the target image is still passed on.
	/// </summary>
	public override void Visit(ImageTile item)
	{
		if (stopped)
			return;
		base.Visit(item);
		if (ReferenceEquals(item, targetImage))
			stopped = true;
	}

	/// <summary>
	/// Only solid and texture fills can pass HasTransparency, so one flatten method runs whenever
	/// the checks are passed.
	/// </summary>
	public void ProcessElement(GlyphPath path)
	{
		if (path == null)
			return;
		if (path.GetFontSource() == null)
			return;
		if (!HasTransparency(path.GetFontSource()))
			return;

		if (path.GetFontSource().GetFont() == BrushType.Solid)
		{
			FlattenSolid(path);
			return;
		}
		if (path.GetFontSource().GetFont() == BrushType.Texture)
			FlattenTexture(path);
	}

	/// <summary>
	/// A solid fill counts when its alpha is not 255; a texture counts only when its data has an
	/// alpha pixel format and ScanAlpha finds transparency.
	/// </summary>
	private static bool HasTransparency(FontSource2 source)
	{
		switch (source.GetFont())
		{
			case BrushType.Solid:
				return ((BrushSource)source).GetColor().GetAlpha() != 255;
			case BrushType.Texture:
				using (BitmapCanvas canvas = new BitmapCanvas(((ImageBrush)source).GetImageData()))
				{
					if (!Image.IsAlphaPixelFormat(canvas.GetBitmap().PixelFormat))
						return false;
					return canvas.ScanAlpha(false, false).HasTransparency();
				}
			default:
				return false;
		}
	}

	/// <summary>
	/// Fills the path's outline with the original texture over a render of the page up to the path,
	/// enlarged by scaleX and scaleY, and makes the result the path's image brush.
	/// </summary>
	private void FlattenTexture(GlyphPath path)
	{
		ImageBrush brush = (ImageBrush)path.GetFontSource();
		using (BitmapCanvas source = new BitmapCanvas(brush, true))
		{
			if (!Image.IsAlphaPixelFormat(source.GetBitmap().PixelFormat))
				return;
			if (!source.ScanAlpha(false, false).HasTransparency())
				return;

			targetPath = path;
			ContentNode root = path;
			while (root.GetParent() != null)
				root = root.GetParent();
			BoxSize page = root as BoxSize;

			using (Bitmap pageBitmap = new Bitmap(page.GetWidthPixels(), page.GetHeightPixels()))
			using (Graphics pageGraphics = Graphics.FromImage(pageBitmap))
			{
				Render(page, pageGraphics);
				pageGraphics.ResetTransform();
				pageGraphics.PageUnit = GraphicsUnit.Point;
				pageGraphics.PageScale = 1f;

				AffineMatrix2 brushMatrix = brush.GetTransform();
				Matrix parentInverse = MatrixConverter.Convert(path.GetTransform());
				Matrix brushInverse = MatrixConverter.Convert(brushMatrix);
				parentInverse.Invert();
				brushInverse.Invert();
				// The outline and brush are shrunk by 0.75 here; the bounds below multiply by 4/3
				// to undo it.
				float pointScale = 0.75f;

				PathRecorder recorder = new PathRecorder();
				path.Render(recorder);
				GraphicsPath outline = recorder.GetPath();
				outline.Transform(brushInverse);
				outline.Transform(new Matrix(pointScale, 0f, 0f, pointScale, 0f, 0f));

				TextureBrush textureBrush = (TextureBrush)BrushCloner.CreateBrush(path.GetFontSource(), true);
				textureBrush.MultiplyTransform(brushInverse);
				textureBrush.ScaleTransform(pointScale, pointScale);

				// Bounds start at the first point rather than 0; an empty outline leaves all four
				// at 0 and gives a 0 by 0 bitmap.
				float minX = 0f;
				float minY = 0f;
				float maxX = 0f;
				float maxY = 0f;
				if (outline.PointCount > 0)
				{
					minX = outline.PathPoints[0].X;
					minY = outline.PathPoints[0].Y;
					maxX = minX;
					maxY = minY;
				}
				for (int index = 0; index < outline.PointCount; index++)
				{
					PointF point = outline.PathPoints[index];
					if (minX > point.X)
						minX = point.X;
					if (minY > point.Y)
						minY = point.Y;
					if (maxX < point.X)
						maxX = point.X;
					if (maxY < point.Y)
						maxY = point.Y;
				}
				minX = minX * 4f / 3f;
				maxX = maxX * 4f / 3f;
				minY = minY * 4f / 3f;
				maxY = maxY * 4f / 3f;

				// A combined scale below 1 is inverted and anything else gives 1: brush inverse
				// 0.5 and path inverse 1 give 0.375, so scaleX is about 2.67 and a 30-unit outline
				// gets an 80-pixel bitmap.
				float scaleX = Math.Abs(brushInverse.Elements[0] * parentInverse.Elements[0] * 0.75f);
				float scaleY = Math.Abs(brushInverse.Elements[3] * parentInverse.Elements[3] * 0.75f);
				if (scaleX != 0f && scaleX < 1f)
					scaleX = 1f / scaleX;
				else
					scaleX = 1f;
				if (scaleY != 0f && scaleY < 1f)
					scaleY = 1f / scaleY;
				else
					scaleY = 1f;

				int width = (int)((maxX - minX) * scaleX);
				int height = (int)((maxY - minY) * scaleY * 1f);

				using (BitmapCanvas result = new BitmapCanvas(width, height))
				using (Graphics graphics = Graphics.FromImage(result.GetBitmap()))
				{
					graphics.PageUnit = GraphicsUnit.Point;
					graphics.PageScale = 1f;
					// The page render goes through both inverses, the 0.75 scale and the
					// enlargement, shifted one unit left.
					graphics.TranslateTransform(-1f, 0f);
					graphics.MultiplyTransform(brushInverse);
					graphics.MultiplyTransform(parentInverse);
					graphics.ScaleTransform(0.75f, 0.75f, MatrixOrder.Append);
					graphics.ScaleTransform(scaleX, scaleY, MatrixOrder.Append);
					graphics.DrawImage(pageBitmap, 0, 0);
					graphics.ResetTransform();

					outline.Transform(new Matrix(scaleX, 0f, 0f, scaleY, 0f, 0f));
					textureBrush.ScaleTransform(scaleX, scaleY, MatrixOrder.Append);
					graphics.FillPath(textureBrush, outline);

					using (MemoryStream stream = new MemoryStream())
					{
						result.Save(stream, source.GetFormat());
						ImageBrush flattened = new ImageBrush(ImageStreamHelper.ReadAllBytes(stream));
						flattened.SetScale(brush.GetScale());
						// Pre-scaling by the inverse enlargement, 0.5 for a scaleX of 2, makes the
						// larger bitmap cover the texture's original area.
						brush.GetTransform().ScaleWithOrder(1f / scaleX, 1f / scaleY, MatrixOrder.Prepend);
						flattened.SetTransform(brush.GetTransform());
						flattened.SetWrapMode(brush.GetWrapMode());
						path.SetFontSource(flattened);
					}
				}
			}
		}
	}

	/// <summary>
	/// Paints the page on white up to the path, draws the path again on top, and cuts the path's
	/// bounds out as a JPEG image brush that replaces the solid fill.
	/// </summary>
	private void FlattenSolid(GlyphPath path)
	{
		BoundsCalculator calculator = new BoundsCalculator();
		RectangleF bounds = calculator.CalculateBounds(path);

		ContentNode root = path;
		while (root.GetParent() != null)
			root = root.GetParent();
		BoxSize page = root as BoxSize;

		using (Bitmap pageBitmap = new Bitmap(page.GetWidthPixels(), page.GetHeightPixels()))
		using (Graphics pageGraphics = Graphics.FromImage(pageBitmap))
		{
			pageGraphics.FillRectangle(Brushes.White, new Rectangle(Point.Empty, pageBitmap.Size));
			targetPath = path;
			Render(page, pageGraphics);
			// Cleared so the second render, of the path alone, is not cut short.
			stopped = false;
			targetPath = null;
			Render(path, pageGraphics);

			Matrix toPixels = new Matrix();
			toPixels.Scale(1.3333334f, 1.3333334f);
			PointF[] points = new PointF[] { bounds.Size.ToPointF() };
			toPixels.TransformPoints(points);
			int width = (int)Math.Ceiling((double)points[0].X);
			int height = (int)Math.Ceiling((double)points[0].Y);
			// Remainder is the rounding-up as a negative fraction: bounds 10 wide give 13.33, a
			// 14-pixel tile and a remainderX of -0.05, so the brush scale is 0.7125 and the tile
			// spans about 9.98 units rather than 10.5.
			float remainderX = (points[0].X - width) / points[0].X;
			float remainderY = (points[0].Y - height) / points[0].Y;

			using (Bitmap tile = new Bitmap(width, height))
			using (Graphics tileGraphics = Graphics.FromImage(tile))
			using (MemoryStream stream = new MemoryStream())
			{
				Matrix transform = tileGraphics.Transform;
				points = new PointF[] { bounds.Location };
				toPixels.TransformPoints(points);
				// Shifting by the scaled bounds corner puts the path's bounds at the tile's
				// origin.
				transform.Translate(-points[0].X, -points[0].Y);
				tileGraphics.Transform = transform;
				tileGraphics.DrawImage(pageBitmap, 0, 0);

				JpegEncoder.Encode(tile, stream, 100);
				ImageBrush flattened = new ImageBrush(stream.ToArray());
				flattened.GetTransform().Translate(bounds.X, bounds.Y);
				Matrix scale = new Matrix();
				scale.Scale(0.75f + 0.75f * remainderX, 0.75f + 0.75f * remainderY);
				flattened.GetTransform().MultiplyInPlace(MatrixConverter.Convert(scale));
				path.SetFontSource(flattened);
			}
		}
	}

	/// <summary>
	/// Renders the page up to the image, cuts the image's bounds out, resamples them to the image's
	/// own pixel size on white, and returns a JPEG copy with all else unchanged.
	/// </summary>
	public ImageTile ConvertToJpeg(ImageTile image)
	{
		targetImage = image;

		ContentNode root = image;
		while (root.GetParent() != null)
			root = root.GetParent();
		BoxSize page = root as BoxSize;

		RectangleF imageRect;
		using (MemoryStream input = new MemoryStream(image.GetData()))
		using (Image decoded = Image.FromStream(input))
		{
			imageRect = new RectangleF(0f, 0f, decoded.Size.Width, decoded.Size.Height);
		}

		RectangleF area = image.GetBounds();
		using (Bitmap pageBitmap = new Bitmap(page.GetWidthPixels(), page.GetHeightPixels()))
		using (Graphics pageGraphics = Graphics.FromImage(pageBitmap))
		{
			Render(page, pageGraphics);
			int width = UnitConverter.PointsToRoundedPixels((double)Math.Max(image.GetSize().Width, page.GetWidth()));
			int height = UnitConverter.PointsToRoundedPixels((double)Math.Max(image.GetSize().Height, page.GetHeight()));

			using (Bitmap cropped = new Bitmap(width, height))
			{
				using (Graphics graphics = Graphics.FromImage(cropped))
				{
					graphics.PageUnit = GraphicsUnit.Point;
					graphics.PageScale = 1f;
					// The shift by the bounds corner and the inverse of the transform the render
					// left on the page graphics put the image's area at the origin.
					graphics.TranslateTransform(-area.Location.X, -area.Location.Y);
					Matrix inverse = pageGraphics.Transform;
					inverse.Invert();
					graphics.MultiplyTransform(inverse);
					graphics.DrawImage(pageBitmap, PointF.Empty);
				}

				using (Bitmap output = new Bitmap((int)imageRect.Width, (int)imageRect.Height))
				{
					using (Graphics graphics = Graphics.FromImage(output))
					{
						graphics.PageUnit = GraphicsUnit.Point;
						graphics.PageScale = 1f;
						// The scale is the image's pixel size over the area's pixel count at 96,
						// so an image 400 pixels wide over an area counted as 200 is drawn at
						// twice the size.
						graphics.ScaleTransform(imageRect.Width / UnitConverter.PointsToPixelCount((double)area.Width, 96d), imageRect.Height / UnitConverter.PointsToRoundedPixelsAt((double)area.Height, 96d));
						// White shows wherever the crop does not reach, since JPEG keeps no
						// transparency.
						graphics.Clear(Color.White);
						graphics.DrawImage(cropped, PointF.Empty);
					}

					using (MemoryStream stream = new MemoryStream())
					{
						output.Save(stream, ImageFormat.Jpeg);
						stream.Seek(0L, SeekOrigin.Begin);
						ImageTile result = new ImageTile(image.GetLocation(), image.GetSize(), stream.ToArray(), image.GetCrop(), image.GetTransform());
						result.SetLink(image.GetLink());
						return result;
					}
				}
			}
		}
	}
}
