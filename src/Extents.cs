/*
 * Holds three extents that start at zero and can grow axis by axis. MergeMaxima raises each axis
 * to the larger of its own value and the other Dimensions' value. So calling it repeatedly after
 * Reset gives the per-axis maximum of every merged input.
 */
using System;
internal sealed class Extents : Dimensions {
	private double width;
	private double height;
	private double depth;
	public Extents() {
	}

	public Extents(double a, double b, double g) {
		this.width = a;
		this.height = b;
		this.depth = g;
	}

	public void MergeMaxima(Dimensions a) {
		this.width = Math.Max(this.width, a.Width());
		this.height = Math.Max(this.height, a.Height());
		this.depth = Math.Max(this.depth, a.Depth());
	}

	public void Reset() {
		this.width = 0.0;
		this.height = 0.0;
		this.depth = 0.0;
	}

	public double Width() {
		return this.width;
	}

	public void SetWidth(double a) {
		this.width = a;
	}

	public double Depth() {
		return this.depth;
	}

	public void SetDepth(double a) {
		this.depth = a;
	}

	public double Height() {
		return this.height;
	}

	public void SetHeight(double a) {
		this.height = a;
	}

	/// <summary>
	/// Only width and height are summed and depth is left out, so (3, 4, 10) gives 7.
	/// </summary>
	public double Total() {
		return this.width + this.height;
	}
}
