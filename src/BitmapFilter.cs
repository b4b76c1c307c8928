/*
 * Applies a colour mode and a contrast/brightness adjustment to a bitmap using GDI+ colour
 * matrices. ApplyEffects chooses the order of the two steps, and each step redraws into a new
 * bitmap through Redraw. Redraw disposes its source, so the passed bitmap must not be used
 * afterwards unless it is returned unchanged.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

internal sealed class BitmapFilter
{
	public BitmapFilter() : base()
	{
	}

	public static Bitmap ApplyEffects(Bitmap bitmap, BlendSettings settings)
	{
		if (ImageInspector.IsTooLarge(bitmap.Width, bitmap.Height))
		{
			return bitmap;
		}
		// For black-and-white the levels run first, so the 0.5 threshold acts on the adjusted
		// image. Every other mode converts colour before adjusting.
		if (settings.BlendMode() == EffectKind.BlackWhite)
		{
			return ApplyColorMode(ApplyLevels(bitmap, settings.VerticalRatio(), settings.HorizontalRatio()), settings.BlendMode());
		}
		return ApplyLevels(ApplyColorMode(bitmap, settings.BlendMode()), settings.VerticalRatio(), settings.HorizontalRatio());
	}

	private static Bitmap ApplyColorMode(Bitmap bitmap, EffectKind mode)
	{
		switch (mode)
		{
			case EffectKind.Color:
				return bitmap;
			case EffectKind.BlackWhite:
				ImageAttributes blackWhite = new ImageAttributes();
				blackWhite.SetColorMatrix(CreateGrayscaleMatrix());
				blackWhite.SetThreshold(0.5F);
				return Redraw(bitmap, blackWhite);
			case EffectKind.Grayscale:
				ImageAttributes grayscale = new ImageAttributes();
				grayscale.SetColorMatrix(CreateGrayscaleMatrix());
				return Redraw(bitmap, grayscale);
			default:
				throw new InvalidOperationException(StringTable.Lookup(-823325653));
		}
	}

	private static Bitmap ApplyLevels(Bitmap bitmap, float contrast, float brightness)
	{
		// When both BlendSettings checks pass, the same bitmap is returned without a redraw, so
		// nothing is disposed.
		if (BlendSettings.IsVerticalNearHalf(brightness) && BlendSettings.IsHorizontalNearHalf(contrast))
		{
			return bitmap;
		}
		ImageAttributes attributes = new ImageAttributes();
		attributes.SetColorMatrix(CreateLevelsMatrix(contrast, brightness));
		return Redraw(bitmap, attributes);
	}

	private static Bitmap Redraw(Bitmap source, ImageAttributes attributes)
	{
		Bitmap result = new Bitmap(source.Width, source.Height);
		result.SetResolution(source.HorizontalResolution, source.VerticalResolution);
		using (Graphics graphics = ImageInspector.CreateGraphics(result))
		{
			graphics.DrawImage(source, new Rectangle(0, 0, source.Width, source.Height), 0, 0, source.Width, source.Height, GraphicsUnit.Pixel, attributes);
		}
		source.Dispose();
		return result;
	}
	
	private static ColorMatrix CreateLevelsMatrix(float contrast, float brightness)
	{
		float scale;
		// Below 0.5 the scale rises linearly from 0 to 1, so 0.25 gives 0.5. From 0.5 a tangent
		// curve takes over: 0.5 gives 1 and 0.75 gives 1.1·tan(π/4)+1 = 2.1, capped at 500.
		if (contrast < 0.5F)
		{
			scale = 2F * contrast;
		}
		else if( contrast > 0.99F)
		{
			scale = 500F;
		}
		else 
		{
			scale = Math.Min(1.1F * (float)Math.Tan(Math.PI * (contrast - 0.5)) + 1, 500F);
		}

		// With scale 1, brightness 0.5 gives offset 0 and brightness 1 gives 1. The offset is
		// added to red, green and blue, while alpha stays unchanged.
		float offset = scale * (brightness - 1) + brightness;
		return new ColorMatrix(new float[][]
		{ 
			new float[] {scale, 0, 0, 0, 0},
			new float[] {0, scale, 0, 0, 0},
			new float[] {0, 0, scale, 0, 0},
			new float[] {0, 0, 0, 1, 0},
			new float[] {offset, offset, offset, 0, 1}
		});
	}
	
	private static ColorMatrix CreateGrayscaleMatrix()
	{
		return new ColorMatrix(new float[][]
		{ 
			new float[] {0.3f, 0.3f, 0.3f, 0, 0},
			new float[] {0.59f, 0.59f, 0.59f, 0, 0},
			new float[] {0.11f, 0.11f, 0.11f, 0, 0},
			new float[] {0, 0, 0, 1, 0},
			new float[] {0.001f, 0.001f, 0.001f, 0.001f, 0.001f}
		});
	}
}
