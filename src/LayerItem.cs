/*
 * Holds a glyph's drawing items together with cached bounds, an offset, a zoom value, a GlyphFlag,
 * options and a style tied to a font face. The item list is loaded once from a factory when one is
 * set; otherwise the list made in the constructor is used. The envelope and the minimum x and y
 * are computed from that list on first request and then cached, each under its own lock with a
 * check before and after taking it. Clone copies every field and clones the list only when it is
 * already in hand.
 */
using System;
using System.Threading;

internal class LayerItem : ICloneable
{
	/// <summary>
	/// Pairs a font face and code point with the glyph's raw bytes; Clone copies the byte array but
	/// shares the face and code point with the copy.
	/// </summary>
	internal sealed class ItemStyle : ICloneable
	{
		private byte[] data;

		private FontFace fontFace;

		private CodePoint codePoint;

		public static LayerItem.ItemStyle Default = new LayerItem.ItemStyle(null, CodePointRange.MissingGlyph, null);

		public ItemStyle(FontFace fontFace, CodePoint codePoint, byte[] data)
		{
			this.data = data;
			this.fontFace = fontFace;
			this.codePoint = codePoint;
		}

		/// <summary>
		/// The face the glyph was read from.
		/// </summary>
		public FontFace Face()
		{
			return fontFace;
		}

		/// <summary>
		/// The glyph as it was stored in its face, or null.
		/// </summary>
		public byte[] Data()
		{
			return data;
		}

		/// <summary>
		/// The glyph of the face.
		/// </summary>
		public CodePoint Code()
		{
			return codePoint;
		}

		public object Clone()
		{
			byte[] copy = null;
			if (data != null)
			{
				copy = new byte[data.Length];
				Array.Copy(data, copy, data.Length);
			}
			return new LayerItem.ItemStyle(fontFace, codePoint, copy);
		}
	}

	/// <summary>
	/// Serves as the item list when no factory is set, and is replaced by the factory's result on
	/// the first load.
	/// </summary>
	internal GlyphBody ItemCache;

	/// <summary>
	/// double.MinValue marks the value as not yet computed; setting it back to that value makes the
	/// next read compute it again from the envelope.
	/// </summary>
	private double minX = double.MinValue;

	private double minY = double.MinValue;

	private double offsetX;

	private double offsetY;

	private int zoom;

	private BoundsBox envelope;

	private object envelopeLock = new object();

	private object minXLock = new object();

	private object minYLock = new object();

	private EntryList options;

	internal ObjectFactory Source;

	/// <summary>
	/// Set once the factory's result is stored in ItemCache, which stops Items from loading a
	/// second time.
	/// </summary>
	private bool itemsLoaded;

	private object itemsLock = new object();

	private LayerItem.ItemStyle style = LayerItem.ItemStyle.Default;

	private GlyphFlag symbol;

	public LayerItem()
	{
		SetSymbol2(default(GlyphFlag));
		options = new EntryList();
		ItemCache = new GlyphBody();
	}

	internal virtual ObjectFactory GetSource()
	{
		return Source;
	}

	/// <summary>
	/// Only the loaded flag is reset; an envelope or minimum already computed from the old items
	/// stays cached until it is replaced.
	/// </summary>
	internal virtual void SetSource(ObjectFactory source)
	{
		Source = source;
		itemsLoaded = false;
	}

	internal LayerItem.ItemStyle Style()
	{
		return style;
	}

	internal void SetStyle(LayerItem.ItemStyle value)
	{
		style = value;
	}

	public GlyphFlag Symbol2()
	{
		return symbol;
	}

	public void SetSymbol2(GlyphFlag value)
	{
		symbol = value;
	}

	public bool HasNoItems()
	{
		return Items().GetItems().Count == 0;
	}

	public virtual GlyphBody Items()
	{
		// The outer check skips locking once the items are loaded; the inner check stops a thread
		// that waited on the lock from loading a second time.
		if (GetSource() != null && !itemsLoaded)
		{
			object gate = itemsLock;
			Monitor.Enter(gate);
			try
			{
				if (!itemsLoaded)
				{
					ItemCache = Source.CreateDefaultResult();
					itemsLoaded = true;
				}
			}
			finally
			{
				Monitor.Exit(gate);
			}
		}
		return ItemCache;
	}

	public double MinX()
	{
		if (minX == -1.7976931348623157E+308)
		{
			object gate = minXLock;
			Monitor.Enter(gate);
			try
			{
				if (minX == -1.7976931348623157E+308)
				{
					// Reading the envelope's Left computes the envelope first, and loads the items
					// with it, if neither has happened yet.
					minX = Envelope().Left;
				}
			}
			finally
			{
				Monitor.Exit(gate);
			}
		}
		return minX;
	}

	public void SetMinX(double value)
	{
		minX = value;
	}

	public double MinY()
	{
		if (minY == -1.7976931348623157E+308)
		{
			object gate = minYLock;
			Monitor.Enter(gate);
			try
			{
				if (minY == -1.7976931348623157E+308)
				{
					// Top holds the envelope's smallest y.
					minY = Envelope().Top;
				}
			}
			finally
			{
				Monitor.Exit(gate);
			}
		}
		return minY;
	}

	public void SetMinY(double value)
	{
		minY = value;
	}

	public double OffsetXValue()
	{
		return offsetX;
	}

	public void SetOffsetXValue(double value)
	{
		offsetX = value;
	}

	public double OffsetYValue()
	{
		return offsetY;
	}

	public void SetOffsetYValue(double value)
	{
		offsetY = value;
	}

	public int Zoom2()
	{
		return zoom;
	}

	public void SetZoom2(int value)
	{
		zoom = value;
	}

	public BoundsBox Envelope()
	{
		// Computed once from the items; later changes to the items leave it as it is, and only
		// SetEnvelope replaces it, with null making the next call compute it again.
		if (envelope == null)
		{
			object gate = envelopeLock;
			Monitor.Enter(gate);
			try
			{
				if (envelope == null)
				{
					envelope = new BoundsBox();
					UpdateEnvelope(envelope);
				}
			}
			finally
			{
				Monitor.Exit(gate);
			}
		}
		return envelope;
	}

	public void SetEnvelope(BoundsBox value)
	{
		envelope = value;
	}

	internal EntryList Options()
	{
		return options;
	}

	internal void UpdateEnvelope(BoundsBox box)
	{
		if (box != null)
		{
			double x;
			double y;
			double minLeft;
			double minTop;
			double maxRight;
			double maxBottom;
			// An empty list gives a zero box at the origin.
			if (Items().GetItems().Count == 0)
			{
				minLeft = 0.0;
				minTop = 0.0;
				maxRight = 0.0;
				maxBottom = 0.0;
			}
			else
			{
				// Starting from the opposite extremes lets the first counted point set all four
				// sides; if no item is counted, Left stays above Right.
				maxRight = double.MinValue;
				maxBottom = double.MinValue;
				minLeft = double.MaxValue;
				minTop = double.MaxValue;
				foreach (IGlyphItem item in Items().GetItems())
				{
					// This value marks an item that is none of the three counted kinds; arcs and
					// curves count only their end point, not control points, and break items are
					// left out.
					x = -2147483648.0;
					y = -2147483648.0;
					PointElement point;
					ArcSegment arc;
					CubicCurveNode curve;
					if ((point = (item as PointElement)) != null)
					{
						x = point.GetX();
						y = point.GetY();
					}
					else if ((arc = (item as ArcSegment)) != null)
					{
						x = arc.GetEndX();
						y = arc.GetEndY();
					}
					else if ((curve = (item as CubicCurveNode)) != null)
					{
						x = curve.GetPoint3X();
						y = curve.GetPoint3Y();
					}
					if (x != -2147483648.0 && y != -2147483648.0)
					{
						if (x < minLeft)
						{
							minLeft = x;
						}
						if (x > maxRight)
						{
							maxRight = x;
						}
						if (y < minTop)
						{
							minTop = y;
						}
						if (y > maxBottom)
						{
							maxBottom = y;
						}
					}
				}
			}
			box.Left = minLeft;
			box.Right = maxRight;
			box.Top = minTop;
			box.Bottom = maxBottom;
		}
	}

	/// <summary>
	/// Moves every coordinate by dx and dy, including curve control points and break positions.
	/// </summary>
	private void Translate(double dx, double dy)
	{
		foreach (IGlyphItem item in Items().GetItems())
		{
			PointElement point;
			ArcSegment arc;
			CubicCurveNode curve;
			GlyphBreak glyphBreak;
			if ((point = (item as PointElement)) != null)
			{
				point.SetX(point.GetX() + dx);
				point.SetY(point.GetY() + dy);
			}
			else if ((arc = (item as ArcSegment)) != null)
			{
				arc.SetEndX(arc.GetEndX() + dx);
				arc.SetEndY(arc.GetEndY() + dy);
			}
			else if ((curve = (item as CubicCurveNode)) != null)
			{
				curve.SetPoint1X(curve.GetPoint1X() + dx);
				curve.SetPoint1Y(curve.GetPoint1Y() + dy);
				curve.SetPoint2X(curve.GetPoint2X() + dx);
				curve.SetPoint2Y(curve.GetPoint2Y() + dy);
				curve.SetPoint3X(curve.GetPoint3X() + dx);
				curve.SetPoint3Y(curve.GetPoint3Y() + dy);
			}
			else if ((glyphBreak = (item as GlyphBreak)) != null)
			{
				glyphBreak.SetBreakX(glyphBreak.GetBreakX() + dx);
				glyphBreak.SetBreakY(glyphBreak.GetBreakY() + dy);
			}
		}
	}

	/// <summary>
	/// Applies the matrix to the same coordinates that Translate moves, one point at a time through
	/// TransformPoint.
	/// </summary>
	private void Transform(AffineMatrix matrix)
	{
		foreach (IGlyphItem item in Items().GetItems())
		{
			PointElement point;
			ArcSegment arc;
			CubicCurveNode curve;
			GlyphBreak glyphBreak;
			double x;
			double y;
			if ((point = (item as PointElement)) != null)
			{
				LayerItem.TransformPoint(point.GetX(), point.GetY(), matrix, out x, out y);
				point.SetX(x);
				point.SetY(y);
			}
			else if ((arc = (item as ArcSegment)) != null)
			{
				LayerItem.TransformPoint(arc.GetEndX(), arc.GetEndY(), matrix, out x, out y);
				arc.SetEndX(x);
				arc.SetEndY(y);
			}
			else if ((curve = (item as CubicCurveNode)) != null)
			{
				LayerItem.TransformPoint(curve.GetPoint1X(), curve.GetPoint1Y(), matrix, out x, out y);
				curve.SetPoint1X(x);
				curve.SetPoint1Y(y);
				LayerItem.TransformPoint(curve.GetPoint2X(), curve.GetPoint2Y(), matrix, out x, out y);
				curve.SetPoint2X(x);
				curve.SetPoint2Y(y);
				LayerItem.TransformPoint(curve.GetPoint3X(), curve.GetPoint3Y(), matrix, out x, out y);
				curve.SetPoint3X(x);
				curve.SetPoint3Y(y);
			}
			else if ((glyphBreak = (item as GlyphBreak)) != null)
			{
				LayerItem.TransformPoint(glyphBreak.GetBreakX(), glyphBreak.GetBreakY(), matrix, out x, out y);
				glyphBreak.SetBreakX(x);
				glyphBreak.SetBreakY(y);
			}
		}
	}

	/// <summary>
	/// Uses only the four linear entries, paired as x·A + y·B and x·C + y·D, with no E or F term;
	/// with A = 2, B = 1, C = 0, D = 3, the point (1, 1) becomes (3, 3).
	/// </summary>
	private static void TransformPoint(double x, double y, AffineMatrix matrix, out double resultX, out double resultY)
	{
		resultX = x * matrix.A() + y * matrix.B();
		resultY = x * matrix.C() + y * matrix.D();
	}

	/// <summary>
	/// Clone calls this to create the copy, so a subclass that overrides it gets copies of its own
	/// type.
	/// </summary>
	protected virtual LayerItem CreateInstance()
	{
		return new LayerItem();
	}

	public virtual object Clone()
	{
		LayerItem copy = this.CreateInstance();
		if (envelope != null)
		{
			copy.envelope = new BoundsBox(envelope.Left, envelope.Top, envelope.Right, envelope.Bottom);
		}
		copy.symbol = symbol;
		copy.options = (options.Clone() as EntryList);
		// A factory of type AccumulatorBuffer is cloned for the copy; any other factory object is
		// shared by both.
		if (this.GetSource() is AccumulatorBuffer)
		{
			copy.Source = (((AccumulatorBuffer)(object)Source).Clone() as ObjectFactory);
		}
		else
		{
			copy.Source = Source;
		}
		copy.itemsLoaded = itemsLoaded;
		// When the list is not loaded yet, the copy keeps the list its own constructor made and
		// loads from its factory on first use.
		if (Source == null || itemsLoaded)
		{
			copy.ItemCache = (ItemCache.Clone() as GlyphBody);
		}
		copy.minX = minX;
		copy.minY = minY;
		copy.offsetX = offsetX;
		copy.offsetY = offsetY;
		copy.zoom = zoom;
		copy.style = (LayerItem.ItemStyle)style.Clone();
		return copy;
	}
}
