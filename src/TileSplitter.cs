/*
 * Fits an element into the space left in a container, either placing it whole or cutting it into
 * pieces and queueing the first two pieces in the context's queue. The context must be set first,
 * because splitting reads its queue.
 */
using System.Collections.Generic;
internal sealed class TileSplitter {
	private DocumentContext context;
	public TileSplitter() {
	}

	protected DocumentContext GetContext() {
		return this.context;
	}

	public void SetContext(DocumentContext a) {
		this.context = a;
	}

	public bool TrySplit(Container a, Element2 b) {
		if (b is Leaf) {
			return false;
		}

		ImageElementBase g = (ImageElementBase) b;
		// Non-leaf elements must be ImageElementBase, and the container must cast to Block,
		// ImageElementBase and Cell. Example: with a cvm height of 500 and a content height of
		// 420, the free space is 80. An element 60 high is placed whole at moy, while one 100 high
		// is split at 80.
		if (((Block) a).GetContentHeight() < ((ImageElementBase) a).cvm().Height) {
			float r = ((ImageElementBase) a).cvm().Height - ((Block) a).GetContentHeight();
			if (r > g.cvm().Height) {
				float offset = a.moy();
				g.SetLocationY(offset);
				((Cell) a).cvl(g);
				return true;
			}

			return this.SplitInto(g, r);
		}

		return false;
	}

	protected bool SplitInto(ImageElementBase a, float b) {
		ImageElementBase[] g = this.CreateAdapter(a).Tessellate(b, a);
		if (g.Length > 1) {
			this.ReorderNodes(g);
			return true;
		}

		return false;
	}

	/// <summary>
	/// Rebuilds the queue as its old head, then the first two pieces, then everything that
	/// followed; the queue must hold at least one element on entry.
	/// </summary>
	protected void ReorderNodes(ImageElementBase[] a) {
		List<Element2> b = new List<Element2>();
		b.Add(this.GetContext().GetQueue().Dequeue());
		b.Add((Element2) a[0]);
		b.Add((Element2) a[1]);
		while (!this.GetContext().GetQueue().IsEmpty()) {
			b.Add(this.GetContext().GetQueue().Dequeue());
		}

		foreach (Element2 i in b) {
			this.GetContext().GetQueue().Enqueue(i);
		}
	}

	public ShapeBuilder CreateAdapter(ImageElementBase a) {
		// The type checks run in order, so an element matching several gets the first adapter, and
		// anything unmatched gets RunShapeFactory.
		if (a is Decorator) {
			return new PathSplitter(this);
		}

		if (a is LineSpacedBox) {
			return new SegmentSplitter(this);
		}

		if (a is PathSegment) {
			return new FrameAdapter(this);
		}

		return new RunShapeFactory(this);
	}
}
