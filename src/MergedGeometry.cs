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
	private BnxList shapes;

	private bool merged;

	private object syncRoot = new object();

	public MergedGeometry()
	{
		shapes = new BnxList();
	}

	internal LayerItem CreateMerged()
	{
		LayerItem layer = new LayerItem();
		foreach (IGlyphItem item in Items().eyr())
		{
			layer.Items().eyr().Add(item);
		}
		layer.lqy(MinX());
		layer.UpdateEnvelope(MinY());
		layer.lqy(Envelope());
		layer.lqy(Zoom2());
		layer.lra(OffsetXValue());
		layer.lrb(OffsetYValue());
		return layer;
	}

	public BnxList GetShapes()
	{
		return shapes;
	}

	/// <summary>
	/// The merged buffer is built once, lazily, with a double check under the lock so concurrent
	/// readers do not build it twice; later changes to shapes are not picked up once merged is
	/// true.
	/// </summary>
	internal override ObjectFactory Items()
	{
		if (!merged)
		{
			lock (syncRoot)
			{
				if (!merged)
				{
					// The first pass only sums sizes so every target array can be allocated once
					// at its final length.
					int pointCount = 0;
					int indexCount = 0;
					foreach (ResultPair item in GetShapes())
					{
						pointCount += ((AccumulatorBuffer)item.GetLeft().Items()).mkh;
						indexCount += ((AccumulatorBuffer)item.GetLeft().Items()).mke;
					}
					AccumulatorBuffer target = AccumulatorBuffer.mko();
					target.mki = new double[pointCount];
					target.mkj = new double[pointCount];
					target.mkg = new byte[pointCount];
					target.mkk = new bool[pointCount];
					target.mkl = new bool[pointCount];
					target.mkf = new ushort[indexCount];
					foreach (ResultPair item2 in GetShapes())
					{
						AffineMatrix matrix = item2.GetRight();
						AccumulatorBuffer source = (AccumulatorBuffer)item2.GetLeft().Items();
						for (int i = 0; i < source.mkh; i++)
						{
							// Each point is mapped through its shape's own matrix, so the merged
							// buffer holds points already in shared coordinates.
							matrix.lrm(source.mki[i], source.mkj[i], out double x, out double y);
							target.mki[i + target.mkh] = x;
							target.mkj[i + target.mkh] = y;
							target.mkg[i + target.mkh] = source.mkg[i];
							target.mkk[i + target.mkh] = source.mkk[i];
							target.mkl[i + target.mkh] = source.mkl[i];
						}
						for (int i = 0; i < source.mkf.Length; i++)
						{
							// Indices are moved up by the number of points already copied, since
							// mkh has not yet been increased for this shape. Example: a second
							// shape's index 0 after 5 earlier points becomes 5. The result is cast
							// to ushort, so it wraps if the total passes 65535 points.
							target.mkf[i + target.mke] = (ushort)(target.mkh + source.mkf[i]);
						}
						target.mkh += source.mkh;
						target.mke += source.mke;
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
		// The merged flag is copied along with the shapes, so a clone of a built instance does not
		// rebuild its buffer.
		clone.merged = merged;
		return clone;
	}
}
