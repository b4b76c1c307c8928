using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;

internal sealed partial class RegistryHolder
{
	/// <summary>
	/// One shared instance; the static constructor below fills the shared registry once, on first
	/// use of this class.
	/// </summary>
	private static RegistryHolder instance;
	private static ResourceCollection registry;

	static RegistryHolder()
	{
		// Both fields must be assigned before the two registrations, because those reach the
		// registry through Instance().GetRegistry().
		instance = new RegistryHolder();
		registry = new ResourceCollection();
		Instance().GetRegistry().drw(StringTable.Lookup(-823263742), KeyTable.PrimaryKeys);
		Instance().GetRegistry().drw(StringTable.Lookup(-823263695), KeyTable.SecondaryKeys);
	}

	/// <summary>
	/// The mode belongs to each instance, but the registry does not. A holder built with the public
	/// constructor keeps its own mode and still sees the same registry as Instance().
	/// </summary>
	private OutputMode mode = OutputMode.Default;

	public RegistryHolder()
	{
	}

	public static RegistryHolder Instance()
	{
		return instance;
	}

	public int ProtocolVersion()
	{
		// Fixed value; nothing in this class changes it.
		return 3;
	}

	public OutputMode GetMode()
	{
		return mode;
	}

	public void SetMode(OutputMode value)
	{
		mode = value;
	}

	public ResourceCollection GetRegistry()
	{
		return registry;
	}

	/// <summary>
	/// The two tables have the same layout and are registered under separate names by the static
	/// constructor.
	/// </summary>
	internal sealed class KeyTable
	{
		public KeyTable()
		{
		}

		/// <summary>
		/// 256 entries, so every index from 0 to 255 is valid. Null marks an index with no name:
		/// 0–31, 127–160, 240 and 255. Inserting or removing an entry shifts every later index.
		/// </summary>
		public static readonly string[] PrimaryKeys = new string[]
		{
			null, null, null, null, null, null, null, null,
			null, null, null, null, null, null, null, null,
			null, null, null, null, null, null, null, null,
			null, null, null, null, null, null, null, null,
			StringTable.Lookup(-823333755), StringTable.Lookup(-823288438), StringTable.Lookup(-823349795), StringTable.Lookup(-823288342),
			StringTable.Lookup(-823349998), StringTable.Lookup(-823288383), StringTable.Lookup(-823288367), StringTable.Lookup(-823343345),
			StringTable.Lookup(-823288521), StringTable.Lookup(-823288572), StringTable.Lookup(-823343486), StringTable.Lookup(-823288478),
			StringTable.Lookup(-823288466), StringTable.Lookup(-823343285), StringTable.Lookup(-823288508), StringTable.Lookup(-823288496),
			StringTable.Lookup(-823288481), StringTable.Lookup(-823288667), StringTable.Lookup(-823288653), StringTable.Lookup(-823288641),
			StringTable.Lookup(-823288694), StringTable.Lookup(-823288687), StringTable.Lookup(-823288673), StringTable.Lookup(-823288597),
			StringTable.Lookup(-823288585), StringTable.Lookup(-823288638), StringTable.Lookup(-823288626), StringTable.Lookup(-823288610),
			StringTable.Lookup(-823288795), StringTable.Lookup(-823288783), StringTable.Lookup(-823288829), StringTable.Lookup(-823288814),
			StringTable.Lookup(-823350019), StringTable.Lookup(-823281143), StringTable.Lookup(-823281132), StringTable.Lookup(-823282376),
			StringTable.Lookup(-823349906), StringTable.Lookup(-823281085), StringTable.Lookup(-823282382), StringTable.Lookup(-823281056),
			StringTable.Lookup(-823281068), StringTable.Lookup(-823282257), StringTable.Lookup(-823334391), StringTable.Lookup(-823282245),
			StringTable.Lookup(-823282300), StringTable.Lookup(-823282291), StringTable.Lookup(-823282278), StringTable.Lookup(-823282195),
			StringTable.Lookup(-823282182), StringTable.Lookup(-823282272), StringTable.Lookup(-823282240), StringTable.Lookup(-823282228),
			StringTable.Lookup(-823282214), StringTable.Lookup(-823282396), StringTable.Lookup(-823334243), StringTable.Lookup(-823348630),
			StringTable.Lookup(-823282205), StringTable.Lookup(-823282426), StringTable.Lookup(-823281074), StringTable.Lookup(-823288007),
			StringTable.Lookup(-823344763), StringTable.Lookup(-823288036), StringTable.Lookup(-823344405), StringTable.Lookup(-823287997),
			StringTable.Lookup(-823368094), StringTable.Lookup(-823282454), StringTable.Lookup(-823282447), StringTable.Lookup(-823281771),
			StringTable.Lookup(-823282487), StringTable.Lookup(-823282469), StringTable.Lookup(-823281777), StringTable.Lookup(-823282435),
			StringTable.Lookup(-823282644), StringTable.Lookup(-823282681), StringTable.Lookup(-823334295), StringTable.Lookup(-823282669),
			StringTable.Lookup(-823282660), StringTable.Lookup(-823333861), StringTable.Lookup(-823282569), StringTable.Lookup(-823282610),
			StringTable.Lookup(-823282601), StringTable.Lookup(-823282632), StringTable.Lookup(-823282595), StringTable.Lookup(-823281751),
			StringTable.Lookup(-823281737), StringTable.Lookup(-823281791), StringTable.Lookup(-823334363), StringTable.Lookup(-823281681),
			StringTable.Lookup(-823282564), StringTable.Lookup(-823281693), StringTable.Lookup(-823282650), StringTable.Lookup(-823288209),
			StringTable.Lookup(-823333663), StringTable.Lookup(-823288196), StringTable.Lookup(-823350035),
			null, null, null, null, null, null, null, null,
			null, null, null, null, null, null, null, null,
			null, null, null, null, null, null, null, null,
			null, null, null, null, null, null, null, null,
			null, null,
			StringTable.Lookup(-823334204), StringTable.Lookup(-823341257), StringTable.Lookup(-823344918), StringTable.Lookup(-823341422),
			StringTable.Lookup(-823343417), StringTable.Lookup(-823291177), StringTable.Lookup(-823350352), StringTable.Lookup(-823333430),
			StringTable.Lookup(-823350383), StringTable.Lookup(-823351215), StringTable.Lookup(-823343724), StringTable.Lookup(-823342507),
			StringTable.Lookup(-823343705), StringTable.Lookup(-823343692), StringTable.Lookup(-823343740), StringTable.Lookup(-823289484),
			StringTable.Lookup(-823289532), StringTable.Lookup(-823341312), StringTable.Lookup(-823344903), StringTable.Lookup(-823289176),
			StringTable.Lookup(-823343372), StringTable.Lookup(-823343325), StringTable.Lookup(-823341184), StringTable.Lookup(-823290515),
			StringTable.Lookup(-823344975), StringTable.Lookup(-823345017), StringTable.Lookup(-823344848), StringTable.Lookup(-823341084),
			StringTable.Lookup(-823368080), StringTable.Lookup(-823368121), StringTable.Lookup(-823343861), StringTable.Lookup(-823343016),
			StringTable.Lookup(-823342887), StringTable.Lookup(-823343042), StringTable.Lookup(-823343057), StringTable.Lookup(-823349259),
			StringTable.Lookup(-823349358), StringTable.Lookup(-823343310), StringTable.Lookup(-823343498), StringTable.Lookup(-823343550),
			StringTable.Lookup(-823350242), StringTable.Lookup(-823349332), StringTable.Lookup(-823344358), StringTable.Lookup(-823350214),
			StringTable.Lookup(-823350207), StringTable.Lookup(-823343300), StringTable.Lookup(-823350103), StringTable.Lookup(-823343405),
			StringTable.Lookup(-823349947), StringTable.Lookup(-823386017), StringTable.Lookup(-823377789), StringTable.Lookup(-823377691),
			StringTable.Lookup(-823343249), StringTable.Lookup(-823343391), StringTable.Lookup(-823344439), StringTable.Lookup(-823289574),
			StringTable.Lookup(-823343597), StringTable.Lookup(-823343517), StringTable.Lookup(-823349811), StringTable.Lookup(-823349885),
			StringTable.Lookup(-823343926), StringTable.Lookup(-823349781), StringTable.Lookup(-823343911), StringTable.Lookup(-823331847),
			StringTable.Lookup(-823329293), StringTable.Lookup(-823368102), StringTable.Lookup(-823369298), StringTable.Lookup(-823369342),
			StringTable.Lookup(-823343233), StringTable.Lookup(-823369328), StringTable.Lookup(-823369242), StringTable.Lookup(-823369228),
			StringTable.Lookup(-823369272), StringTable.Lookup(-823369252), StringTable.Lookup(-823369424), StringTable.Lookup(-823369466),
			StringTable.Lookup(-823369451), StringTable.Lookup(-823369365), StringTable.Lookup(-823369355), null,
			StringTable.Lookup(-823329344), StringTable.Lookup(-823343539), StringTable.Lookup(-823349449), StringTable.Lookup(-823369398),
			StringTable.Lookup(-823349478), StringTable.Lookup(-823369383), StringTable.Lookup(-823369556), StringTable.Lookup(-823369597),
			StringTable.Lookup(-823369580), StringTable.Lookup(-823369495), StringTable.Lookup(-823369534), StringTable.Lookup(-823369519),
			StringTable.Lookup(-823369691), StringTable.Lookup(-823369672), null
		};

		/// <summary>
		/// Same 256-entry shape and null positions as PrimaryKeys, and entry 32 uses the same
		/// lookup. Keep the two tables aligned index for index.
		/// </summary>
		public static readonly string[] SecondaryKeys = new string[]
		{
			null, null, null, null, null, null, null, null,
			null, null, null, null, null, null, null, null,
			null, null, null, null, null, null, null, null,
			null, null, null, null, null, null, null, null,
			StringTable.Lookup(-823333755), StringTable.Lookup(-823265560), StringTable.Lookup(-823265565), StringTable.Lookup(-823265638),
			StringTable.Lookup(-823265649), StringTable.Lookup(-823265658), StringTable.Lookup(-823265607), StringTable.Lookup(-823265616),
			StringTable.Lookup(-823265627), StringTable.Lookup(-823265442), StringTable.Lookup(-823265453), StringTable.Lookup(-823265467),
			StringTable.Lookup(-823265409), StringTable.Lookup(-823265423), StringTable.Lookup(-823265429), StringTable.Lookup(-823265507),
			StringTable.Lookup(-823265513), StringTable.Lookup(-823265528), StringTable.Lookup(-823265534), StringTable.Lookup(-823265484),
			StringTable.Lookup(-823265490), StringTable.Lookup(-823265504), StringTable.Lookup(-823265318), StringTable.Lookup(-823265332),
			StringTable.Lookup(-823265338), StringTable.Lookup(-823265288), StringTable.Lookup(-823265294), StringTable.Lookup(-823265308),
			StringTable.Lookup(-823265378), StringTable.Lookup(-823265392), StringTable.Lookup(-823265397), StringTable.Lookup(-823265406),
			StringTable.Lookup(-823265355), StringTable.Lookup(-823265364), StringTable.Lookup(-823265370), StringTable.Lookup(-823266216),
			StringTable.Lookup(-823266222), StringTable.Lookup(-823266236), StringTable.Lookup(-823266178), StringTable.Lookup(-823266192),
			StringTable.Lookup(-823266198), StringTable.Lookup(-823266276), StringTable.Lookup(-823266282), StringTable.Lookup(-823266296),
			StringTable.Lookup(-823266302), StringTable.Lookup(-823266252), StringTable.Lookup(-823266258), StringTable.Lookup(-823266272),
			StringTable.Lookup(-823266086), StringTable.Lookup(-823266100), StringTable.Lookup(-823266106), StringTable.Lookup(-823266056),
			StringTable.Lookup(-823266062), StringTable.Lookup(-823266076), StringTable.Lookup(-823266146), StringTable.Lookup(-823266160),
			StringTable.Lookup(-823266166), StringTable.Lookup(-823266116), StringTable.Lookup(-823266122), StringTable.Lookup(-823266136),
			StringTable.Lookup(-823266142), StringTable.Lookup(-823265964), StringTable.Lookup(-823265970), StringTable.Lookup(-823265984),
			StringTable.Lookup(-823265926), StringTable.Lookup(-823265940), StringTable.Lookup(-823265946), StringTable.Lookup(-823266024),
			StringTable.Lookup(-823266030), StringTable.Lookup(-823266044), StringTable.Lookup(-823265986), StringTable.Lookup(-823266000),
			StringTable.Lookup(-823266006), StringTable.Lookup(-823265828), StringTable.Lookup(-823265834), StringTable.Lookup(-823265848),
			StringTable.Lookup(-823265854), StringTable.Lookup(-823265804), StringTable.Lookup(-823265810), StringTable.Lookup(-823265824),
			StringTable.Lookup(-823265894), StringTable.Lookup(-823265905), StringTable.Lookup(-823265919), StringTable.Lookup(-823265862),
			StringTable.Lookup(-823265876), StringTable.Lookup(-823265882), StringTable.Lookup(-823264680), StringTable.Lookup(-823264686),
			StringTable.Lookup(-823264700), StringTable.Lookup(-823264642), StringTable.Lookup(-823264656), StringTable.Lookup(-823264662),
			StringTable.Lookup(-823264740), StringTable.Lookup(-823264746), StringTable.Lookup(-823264760),
			null, null, null, null, null, null, null, null,
			null, null, null, null, null, null, null, null,
			null, null, null, null, null, null, null, null,
			null, null, null, null, null, null, null, null,
			null, null,
			StringTable.Lookup(-823264707), StringTable.Lookup(-823264714), StringTable.Lookup(-823264725), StringTable.Lookup(-823264548),
			StringTable.Lookup(-823264559), StringTable.Lookup(-823264566), StringTable.Lookup(-823264513), StringTable.Lookup(-823264528),
			StringTable.Lookup(-823264539), StringTable.Lookup(-823264610), StringTable.Lookup(-823264621), StringTable.Lookup(-823264636),
			StringTable.Lookup(-823264583), StringTable.Lookup(-823264590), StringTable.Lookup(-823264601), StringTable.Lookup(-823264424),
			StringTable.Lookup(-823264435), StringTable.Lookup(-823264442), StringTable.Lookup(-823264389), StringTable.Lookup(-823264404),
			StringTable.Lookup(-823264415), StringTable.Lookup(-823264486), StringTable.Lookup(-823264497), StringTable.Lookup(-823264512),
			StringTable.Lookup(-823264459), StringTable.Lookup(-823264466), StringTable.Lookup(-823264477), StringTable.Lookup(-823264300),
			StringTable.Lookup(-823264311), StringTable.Lookup(-823264318), StringTable.Lookup(-823264265), StringTable.Lookup(-823264280),
			StringTable.Lookup(-823264355), StringTable.Lookup(-823264362), StringTable.Lookup(-823264373), StringTable.Lookup(-823264324),
			StringTable.Lookup(-823264335), StringTable.Lookup(-823264342), StringTable.Lookup(-823265185), StringTable.Lookup(-823265200),
			StringTable.Lookup(-823265211), StringTable.Lookup(-823265154), StringTable.Lookup(-823265165), StringTable.Lookup(-823265180),
			StringTable.Lookup(-823265255), StringTable.Lookup(-823265262), StringTable.Lookup(-823265273), StringTable.Lookup(-823265224),
			StringTable.Lookup(-823265235), StringTable.Lookup(-823265242), StringTable.Lookup(-823265061), StringTable.Lookup(-823265076),
			StringTable.Lookup(-823265087), StringTable.Lookup(-823265030), StringTable.Lookup(-823265041), StringTable.Lookup(-823265056),
			StringTable.Lookup(-823265131), StringTable.Lookup(-823265138), StringTable.Lookup(-823265149), StringTable.Lookup(-823265100),
			StringTable.Lookup(-823265111), StringTable.Lookup(-823265118), StringTable.Lookup(-823264937), StringTable.Lookup(-823264952),
			StringTable.Lookup(-823264899), StringTable.Lookup(-823264906), StringTable.Lookup(-823264917), StringTable.Lookup(-823264996),
			StringTable.Lookup(-823265007), StringTable.Lookup(-823265014), StringTable.Lookup(-823264961), StringTable.Lookup(-823264976),
			StringTable.Lookup(-823264987), StringTable.Lookup(-823264802), StringTable.Lookup(-823264813), StringTable.Lookup(-823264828),
			StringTable.Lookup(-823264775), StringTable.Lookup(-823264782), StringTable.Lookup(-823264793), null,
			StringTable.Lookup(-823264872), StringTable.Lookup(-823264883), StringTable.Lookup(-823264890), StringTable.Lookup(-823264837),
			StringTable.Lookup(-823264852), StringTable.Lookup(-823264863), StringTable.Lookup(-823263654), StringTable.Lookup(-823263665),
			StringTable.Lookup(-823263680), StringTable.Lookup(-823263627), StringTable.Lookup(-823263634), StringTable.Lookup(-823263645),
			StringTable.Lookup(-823263724), StringTable.Lookup(-823263735), null
		};
	}
}

/// <summary>
/// Renders a page only up to a chosen element, so whatever lies behind that element can be captured
/// into a bitmap. Once the stop flag is set, every Visit and Leave override returns without calling
/// the base.
/// </summary>
internal sealed class FlatteningVisitor : RenderVisitorBase
{
	private ImageTile targetImage;
	private GlyphPath targetPath;
	private bool stopped;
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
		// After stopping, Leave for a path still runs while isInside is true. Visiting the target
		// sets that flag, so the target's own closing step is not skipped.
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
	public override void Visit(GlyphPath item)
	{
		if (stopped)
			return;
		// The flag is raised before the base call, so the target path itself is still visited and
		// only later overrides return early.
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
	public override void Visit(ImageTile item)
	{
		if (stopped)
			return;
		base.Visit(item);
		// Unlike paths, the image is drawn first and the flag raised afterwards, so the capture
		// includes the target image itself.
		if (ReferenceEquals(item, targetImage))
			stopped = true;
	}

	/// <summary>
	/// Replaces a translucent solid or texture fill with an opaque image of the fill composited
	/// over the page. A null path, a path without a fill source, an opaque fill or another brush
	/// type leaves the path unchanged.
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
	/// A solid fill counts as transparent when its alpha is anything but 255. A texture bitmap
	/// without an alpha pixel format is reported opaque with no further pixel check. Other brush
	/// types always return false.
	/// </summary>
	private static bool HasTransparency(FontSource2 source)
	{
		switch (source.GetFont())
		{
			case BrushType.Solid:
				return ((BrushSource)source).GetColor().GetAlpha() != 255;
			case BrushType.Texture:
				using (BitmapCanvas canvas = new BitmapCanvas(((ImageBrush)source).kgj()))
				{
					if (!Image.IsAlphaPixelFormat(canvas.rjf().PixelFormat))
						return false;
					return canvas.kha(false, false).pwb();
				}
			default:
				return false;
		}
	}

	/// <summary>
	/// Captures the page behind the path, paints the texture over it inside the path outline, and
	/// installs the result as a new image brush. The alpha checks repeat those in HasTransparency
	/// and return early when the bitmap is opaque.
	/// </summary>
	private void FlattenTexture(GlyphPath path)
	{
		ImageBrush brush = (ImageBrush)path.GetFontSource();
		using (BitmapCanvas source = new BitmapCanvas(brush, true))
		{
			if (!Image.IsAlphaPixelFormat(source.rjf().PixelFormat))
				return;
			if (!source.kha(false, false).pwb())
				return;

			targetPath = path;
			// The topmost ancestor is taken as the page; its pixel size sets the size of the
			// backdrop bitmap.
			ContentNode root = path;
			while (root.GetParent() != null)
				root = root.GetParent();
			BoxSize page = root as BoxSize;

			using (Bitmap pageBitmap = new Bitmap(page.GetWidthPixels(), page.GetHeightPixels()))
			using (Graphics pageGraphics = Graphics.FromImage(pageBitmap))
			{
				muf(page, pageGraphics);
				// The transform left by rendering is cleared, so later drawing on this surface
				// uses plain point units.
				pageGraphics.ResetTransform();
				pageGraphics.PageUnit = GraphicsUnit.Point;
				pageGraphics.PageScale = 1f;

				AffineMatrix2 brushMatrix = brush.nmb();
				Matrix parentInverse = MatrixConverter.erc(path.GetParentGroup());
				Matrix brushInverse = MatrixConverter.erc(brushMatrix);
				parentInverse.Invert();
				brushInverse.Invert();
				// 0.75 converts pixels to points at 96 DPI. The 4/3 factors below undo it for the
				// bounds: an outline x of 40 becomes 30 and then 40 again.
				float pointScale = 0.75f;

				PathRecorder recorder = new PathRecorder();
				path.Render(recorder);
				GraphicsPath outline = recorder.kyv();
				outline.Transform(brushInverse);
				outline.Transform(new Matrix(pointScale, 0f, 0f, pointScale, 0f, 0f));

				TextureBrush textureBrush = (TextureBrush)BrushCloner.idd(path.GetFontSource(), true);
				textureBrush.MultiplyTransform(brushInverse);
				textureBrush.ScaleTransform(pointScale, pointScale);

				float minX = 0f;
				float minY = 0f;
				float maxX = 0f;
				float maxY = 0f;
				// An empty outline leaves all four bounds at zero, which gives a zero-size result.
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

				// Only the diagonal terms Elements[0] and Elements[3] are used. A combined factor
				// below 1 is inverted to upsample: 0.25 gives 4, so a 40-unit-wide outline becomes
				// 160 pixels. Zero, or any factor of 1 or more, gives 1.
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

				// The cast truncates, so 159.9 becomes 159.
				int width = (int)((maxX - minX) * scaleX);
				int height = (int)((maxY - minY) * scaleY * 1f);

				using (BitmapCanvas result = new BitmapCanvas(width, height))
				using (Graphics graphics = Graphics.FromImage(result.rjf()))
				{
					graphics.PageUnit = GraphicsUnit.Point;
					graphics.PageScale = 1f;
					graphics.TranslateTransform(-1f, 0f);
					graphics.MultiplyTransform(brushInverse);
					graphics.MultiplyTransform(parentInverse);
					// Append order applies the 0.75 point scale and then the upsampling factor
					// after both inverse matrices.
					graphics.ScaleTransform(0.75f, 0.75f, MatrixOrder.Append);
					graphics.ScaleTransform(scaleX, scaleY, MatrixOrder.Append);
					graphics.DrawImage(pageBitmap, 0, 0);
					graphics.ResetTransform();

					// The outline and texture get the same upsampling as the backdrop, so all
					// three stay aligned.
					outline.Transform(new Matrix(scaleX, 0f, 0f, scaleY, 0f, 0f));
					textureBrush.ScaleTransform(scaleX, scaleY, MatrixOrder.Append);
					graphics.FillPath(textureBrush, outline);

					using (MemoryStream stream = new MemoryStream())
					{
						result.kha(stream, source.rjd());
						ImageBrush flattened = new ImageBrush(ImageStreamHelper.psi(stream));
						flattened.SetScale(brush.GetScale());
						// Prepending 1/scale cancels the upsampling when the bitmap is placed, so
						// a 4× bitmap draws at its original size. This changes the original
						// brush's matrix, which is then passed to the new brush.
						brush.nmb().ScaleWithOrder(1f / scaleX, 1f / scaleY, MatrixOrder.Prepend);
						flattened.nmb(brush.nmb());
						flattened.nmb(brush.sbk());
						path.SetFontSource(flattened);
					}
				}
			}
		}
	}

	/// <summary>
	/// Paints a white base, renders the page up to the path, then renders the path alone on top.
	/// The path's bounding box is then cut out as a JPEG image brush.
	/// </summary>
	private void FlattenSolid(GlyphPath path)
	{
		BoundsCalculator calculator = new BoundsCalculator();
		RectangleF bounds = calculator.jfk(path);

		ContentNode root = path;
		while (root.GetParent() != null)
			root = root.GetParent();
		BoxSize page = root as BoxSize;

		using (Bitmap pageBitmap = new Bitmap(page.GetWidthPixels(), page.GetHeightPixels()))
		using (Graphics pageGraphics = Graphics.FromImage(pageBitmap))
		{
			// The white fill gives the capture an opaque base, because JPEG stores no alpha
			// channel.
			pageGraphics.FillRectangle(Brushes.White, new Rectangle(Point.Empty, pageBitmap.Size));
			targetPath = path;
			muf(page, pageGraphics);
			// The first pass leaves the stop flag set. Clearing it and dropping the target lets
			// the second pass render the path in full.
			stopped = false;
			targetPath = null;
			muf(path, pageGraphics);

			Matrix toPixels = new Matrix();
			// 1.3333334 is 4/3, which converts points to pixels at 96 DPI; the 0.75 below converts
			// back.
			toPixels.Scale(1.3333334f, 1.3333334f);
			PointF[] points = new PointF[] { bounds.Size.ToPointF() };
			toPixels.TransformPoints(points);
			// Rounding up makes the tile cover the full bounds, so the remainder is zero or
			// negative: 13.333 px rounds to 14, giving (13.333 - 14) / 13.333 = -0.05. A zero-size
			// bounds gives a 0 size, which the Bitmap constructor rejects.
			int width = (int)Math.Ceiling((double)points[0].X);
			int height = (int)Math.Ceiling((double)points[0].Y);
			float remainderX = (points[0].X - width) / points[0].X;
			float remainderY = (points[0].Y - height) / points[0].Y;

			using (Bitmap tile = new Bitmap(width, height))
			using (Graphics tileGraphics = Graphics.FromImage(tile))
			using (MemoryStream stream = new MemoryStream())
			{
				Matrix transform = tileGraphics.Transform;
				points = new PointF[] { bounds.Location };
				toPixels.TransformPoints(points);
				// Shifting by the bounds' pixel origin places the box's top-left corner at the
				// tile origin.
				transform.Translate(-points[0].X, -points[0].Y);
				tileGraphics.Transform = transform;
				tileGraphics.DrawImage(pageBitmap, 0, 0);

				JpegEncoder.dqa(tile, stream, 100);
				ImageBrush flattened = new ImageBrush(stream.ToArray());
				flattened.nmb().Translate(bounds.X, bounds.Y);
				Matrix scale = new Matrix();
				// The remainder shrinks the 0.75 factor so the rounded-up tile maps back onto the
				// original box. For a 10 pt box, 14 px × 0.75 × 0.95 = 9.975 pt.
				scale.Scale(0.75f + 0.75f * remainderX, 0.75f + 0.75f * remainderY);
				flattened.nmb().MultiplyInPlace(MatrixConverter.erc(scale));
				path.SetFontSource(flattened);
			}
		}
	}

	/// <summary>
	/// Replaces an image with a JPEG of what the page shows inside the image's area, up to and
	/// including the image itself, at the image's own pixel size.
	/// </summary>
	public ImageTile ConvertToJpeg(ImageTile image)
	{
		targetImage = image;

		ContentNode root = image;
		while (root.GetParent() != null)
			root = root.GetParent();
		BoxSize page = root as BoxSize;

		RectangleF imageRect;
		// The image is decoded only to read its pixel size.
		using (MemoryStream input = new MemoryStream(image.qul()))
		using (Image decoded = Image.FromStream(input))
		{
			imageRect = new RectangleF(0f, 0f, decoded.Size.Width, decoded.Size.Height);
		}

		RectangleF area = image.quk();
		using (Bitmap pageBitmap = new Bitmap(page.GetWidthPixels(), page.GetHeightPixels()))
		using (Graphics pageGraphics = Graphics.FromImage(pageBitmap))
		{
			muf(page, pageGraphics);
			// Taking the larger of image and page size in each direction keeps the crop canvas at
			// least as large as the page.
			int width = UnitConverter.PointsToRoundedPixels((double)Math.Max(image.quj().Width, page.GetWidth()));
			int height = UnitConverter.PointsToRoundedPixels((double)Math.Max(image.quj().Height, page.GetHeight()));

			using (Bitmap cropped = new Bitmap(width, height))
			{
				using (Graphics graphics = Graphics.FromImage(cropped))
				{
					graphics.PageUnit = GraphicsUnit.Point;
					graphics.PageScale = 1f;
					graphics.TranslateTransform(-area.Location.X, -area.Location.Y);
					// The transform the page rendering left behind is inverted so the page bitmap
					// lands in page point coordinates. The translation then moves the image's area
					// to the origin.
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
						// Maps the area's pixel size at 96 DPI onto the image's pixel size. A 200
						// px wide image over a 75 pt area (100 px) gets a factor of 2.
						graphics.ScaleTransform(imageRect.Width / UnitConverter.PointsToPixelCount((double)area.Width, 96d), imageRect.Height / UnitConverter.PointsToRoundedPixelsAt((double)area.Height, 96d));
						// White replaces any transparency, which JPEG cannot store.
						graphics.Clear(Color.White);
						graphics.DrawImage(cropped, PointF.Empty);
					}

					using (MemoryStream stream = new MemoryStream())
					{
						output.Save(stream, ImageFormat.Jpeg);
						stream.Seek(0L, SeekOrigin.Begin);
						// The new tile keeps the original's other properties; only the pixel data
						// changes.
						ImageTile result = new ImageTile(image.qui(), image.quj(), stream.ToArray(), image.qun(), image.qup());
						result.hjs(image.quo());
						return result;
					}
				}
			}
		}
	}
}
