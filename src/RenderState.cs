/*
 * RenderState links each state to its parent and declares empty virtual Draw overloads, so every
 * overload is a no-op until a subclass overrides it. RenderScope2, for example, overrides the
 * curve, line, text, image and nested-scope overloads and inherits the rest. Callers can therefore
 * issue any Draw call on any state without checking its type.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Aspose.Xps;

internal class RenderState
{
	/// <summary>
	/// Set once by the constructor and never changed afterwards; it is null for a root state.
	/// </summary>
	private RenderState parent;

	public RenderState(RenderState parent)
	{
		this.parent = parent;
	}

	public RenderState GetParent()
	{
		return this.parent;
	}

	public virtual void Draw(FontInfo font, Color2 foreground, Color2 background, PointF location, string text, SizeF size, float lineWidth, string clip)
	{
	}

	public virtual void Draw(PointF first, PointF second, PointF third, PointF fourth)
	{
	}

	public virtual void Draw(PointF location, string text)
	{
	}

	public virtual void Draw(SizeF size, PointF location, byte[] data, ImageData image, string clip)
	{
	}

	public virtual void Draw(List<PointF> points)
	{
	}

	public virtual void Draw(PointF location, string text, SizeF size, bool flag)
	{
	}

	public virtual void Draw(PointF location, string text, List<string> items, int selectedIndex, RectangleF bounds)
	{
	}

	public virtual void Draw(PointF location, string text, bool flag, RectangleF bounds)
	{
	}

	public virtual void Draw(PointF location, SizeF size, float startAngle, float sweepAngle)
	{
	}

	public virtual void Draw(RenderScope2 scope)
	{
	}

	public virtual void Draw(PointF location, string text, int index)
	{
	}
}
