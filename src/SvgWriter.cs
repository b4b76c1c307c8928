/*
 * Renders a content tree to a text drawing and saves it to a file: Save has the node accept this
 * visitor, and each Enter passes an element's geometry and text to the current state. Path and
 * appearance elements nest a scope on Enter, which Leave draws into its parent and pops, so each
 * Enter must be matched by its Leave before Save reads the text.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Aspose.Xps;

internal sealed class SvgWriter : ElementVisitor
{
	/// <summary>
	/// Starts as the root writer; while a path or appearance element is open, a nested scope
	/// replaces it.
	/// </summary>
	private RenderState state = new TextGraphicsWriter(null);

	public SvgWriter()
	{
	}

	public void Save(ContentNode node, string path)
	{
		// Rendering comes first, so an existing file stays in place if rendering throws.
		node.Render(this);
		if (File.Exists(path))
		{
			File.Delete(path);
		}
		FileStream fileStream = new FileStream(path, FileMode.Create, FileAccess.Write);
		byte[] bytes = new UTF8Encoding(true).GetBytes(state.ToString());
		fileStream.Write(bytes, 0, bytes.Length);
		fileStream.Close();
	}

	public override void Enter(TextBlock2 element)
	{
		state.Draw(element.GetContainer(), element.GetStartAnchor(), element.GetEndAnchor(), element.GetLocation(), element.GetText(), element.GetSize(), element.GetLineWidth(), FormatClip(element.GetTextFormat()));
	}

	public override void Enter(Polyline element)
	{
		state.Draw(element.GetPoints());
	}

	public override void Enter(QuadPath element)
	{
		ControlPointSet quad = element.GetQuad();
		state.Draw(quad.GetStartPoint(), quad.GetControlPoint1(), quad.GetControlPoint2(), quad.GetEndPoint());
	}

	public override void Enter(LineElement element)
	{
		state.Draw(element.GetLocation(), element.GetText());
	}

	public override void Enter(LabeledPoint2 element)
	{
		state.Draw(element.GetLocation(), element.GetLabel(), element.GetIndex());
	}

	public override void Enter(ArcOperation element)
	{
		state.Draw(element.GetRectangle().Location, element.GetName(), element.GetItems(), element.GetSelectedIndex(), element.GetRectangle());
	}

	public override void Enter(CheckBoxData element)
	{
		state.Draw(element.GetPosition(), element.GetName(), element.IsChecked(), element.GetRectangle());
	}

	public override void Enter(ResourceEntry4 element)
	{
		state.Draw(element.GetRectangle().Location, element.GetText(), element.GetSize(), element.IsMultiline());
	}

	public override void Enter(GlyphPath element)
	{
		// The new scope's parent is the previous state; its pen takes the brush's color when the
		// element has a brush.
		state = new RenderScope2(state);
		if (element.GetBrush() != null)
		{
			FontSource2 source = element.GetBrush().GetBrush();
			(state as RenderScope2).SetPen(new Pen(((BrushSource)source).GetColor().ToColor()));
		}
	}

	public override void Enter(AppearanceStream element)
	{
		// The scope is tagged with the link's target, or with an empty string when there is no
		// link.
		state = new RenderScope2(state);
		(state as RenderScope2).SetTag((element.GetLink() == null) ? string.Empty : element.GetLink().GetTarget());
	}

	public override void Leave(AppearanceStream element)
	{
		// The scope's drawing goes into its parent before the parent becomes current again.
		state.GetParent().Draw(state as RenderScope2);
		state = state.GetParent();
	}

	public override void Leave(GlyphPath element)
	{
		state.GetParent().Draw(state as RenderScope2);
		state = state.GetParent();
	}

	public override void Enter(ImageTile element)
	{
		state.Draw(element.GetSize(), element.GetLocation(), element.GetData(), element.GetCrop(), FormatClip(element.GetLink()));
	}

	/// <summary>
	/// An absent clip gives an empty string.
	/// </summary>
	private static string FormatClip(ClipRegion clip)
	{
		if (clip != null)
		{
			return clip.GetTarget();
		}
		return string.Empty;
	}
}
