/*
 * Combines several shapes into one point buffer on first demand. Each shape is a pair: on the left
 * is geometry whose source is an AccumulatorBuffer, and on the right is the AffineMatrix placed on
 * it. GetSource concatenates the transformed points and contour ends of all pairs into one buffer.
 * It builds that buffer once, under a lock, and caches it in Source. CreateMerged copies the items
 * and placement values into a plain LayerItem.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Aspose.Xps;

internal sealed class MergedGeometry : LayerItem
{
	/// <summary>
	/// Pairs in the order added; that order fixes where each shape's points land in the merged
	/// buffer.
	/// </summary>
	private BnxList shapes;

	/// <summary>
	/// Set once the merged buffer has been built. Later calls then return Source without taking the
	/// lock.
	/// </summary>
	private bool merged;

	private object syncRoot = new object();

	public MergedGeometry()
	{
		shapes = new BnxList();
	}

	internal LayerItem CreateMerged()
	{
		LayerItem layer = new LayerItem();
		foreach (IGlyphItem item in Items().GetItems())
		{
			layer.Items().GetItems().Add(item);
		}
		layer.SetMinX(MinX());
		layer.SetMinY(MinY());
		layer.SetEnvelope(Envelope());
		layer.SetZoom2(Zoom2());
		layer.SetOffsetXValue(OffsetXValue());
		layer.SetOffsetYValue(OffsetYValue());
		return layer;
	}

	public BnxList GetShapes()
	{
		return shapes;
	}

	internal override ObjectFactory GetSource()
	{
		if (!merged)
		{
			lock (syncRoot)
			{
				if (!merged)
				{
					// The first pass only totals points and contours, so every target array can be
					// allocated at its final size.
					int pointCount = 0;
					int indexCount = 0;
					foreach (ResultPair item in GetShapes())
					{
						pointCount += ((AccumulatorBuffer)item.GetLeft().GetSource()).PointCount;
						indexCount += ((AccumulatorBuffer)item.GetLeft().GetSource()).ContourCount;
					}
					// PointCount and ContourCount on target act as the running write offsets. They
					// grow only at the end of each shape.
					AccumulatorBuffer target = AccumulatorBuffer.Create();
					target.X = new double[pointCount];
					target.Y = new double[pointCount];
					target.Flags = new byte[pointCount];
					target.TouchedX = new bool[pointCount];
					target.TouchedY = new bool[pointCount];
					target.EndPoints = new ushort[indexCount];
					foreach (ResultPair item2 in GetShapes())
					{
						AffineMatrix matrix = item2.GetRight();
						AccumulatorBuffer source = (AccumulatorBuffer)item2.GetLeft().GetSource();
						for (int i = 0; i < source.PointCount; i++)
						{
							// Points move through the shape's matrix. Flags and touched marks are
							// copied unchanged.
							matrix.TransformPoint(source.X[i], source.Y[i], out double x, out double y);
							target.X[i + target.PointCount] = x;
							target.Y[i + target.PointCount] = y;
							target.Flags[i + target.PointCount] = source.Flags[i];
							target.TouchedX[i + target.PointCount] = source.TouchedX[i];
							target.TouchedY[i + target.PointCount] = source.TouchedY[i];
						}
						for (int i = 0; i < source.EndPoints.Length; i++)
						{
							// Indices are moved up by the number of points already copied, since
							// PointCount has not yet been increased for this shape. Example: a second
							// shape's index 0 after 5 earlier points becomes 5. The result is cast
							// to ushort, so it wraps if the total passes 65535 points.
							target.EndPoints[i + target.ContourCount] = (ushort)(target.PointCount + source.EndPoints[i]);
						}
						// Shapes of 5 and 3 points fill slots 0–4 and 5–7.
						target.PointCount += source.PointCount;
						target.ContourCount += source.ContourCount;
					}
					Source = target;
					merged = true;
				}
			}
		}
		return Source;
	}

	internal override void SetSource(ObjectFactory source)
	{
		// Does not set merged, so while nothing has been merged yet, the next GetSource call
		// replaces this value with the built buffer.
		Source = source;
	}

	protected override LayerItem CreateInstance()
	{
		return new MergedGeometry();
	}

	public override object Clone()
	{
		MergedGeometry clone = base.Clone() as MergedGeometry;
		foreach (ResultPair item in shapes)
		{
			clone.shapes.Add(item);
		}
		// The clone receives the same pairs and the same built state.
		clone.merged = merged;
		return clone;
	}
}
