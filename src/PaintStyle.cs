/*
 * Holds display flags, four margins and an alignment, and writes them as a dictionary that leaves
 * out every value still at its default. All setters store values directly except SetAlignment,
 * which checks its range. Alignment is written only when hasAlignment has been set as well.
 */
using System;

internal sealed class PaintStyle : FontComponent
{
	/// <summary>
	/// Shared defaults. WriteTo compares each margin and the alignment against these to decide
	/// whether to write an entry.
	/// </summary>
	private static readonly Length DefaultMargin = Length.Normal;
	private static readonly AlignmentKind DefaultAlignment = AlignmentKind.Nearest;

	/// <summary>
	/// All flags start false, which is also the value WriteTo treats as the default.
	/// </summary>
	private bool hasAlignment, showCaption, showFrame, showLabel, showGrid, showShadow, showBorder;

	private Length leftMargin = DefaultMargin;
	private Length rightMargin = DefaultMargin;
	private Length topMargin = DefaultMargin;
	private Length bottomMargin = DefaultMargin;
	private AlignmentKind alignment = DefaultAlignment;

	internal PaintStyle(DocumentContext3 context) : base(context)
	{
	}

	public bool GetShowBorder()
	{
		return showBorder;
	}

	public void SetShowBorder(bool value)
	{
		showBorder = value;
	}

	public bool GetShowShadow()
	{
		return showShadow;
	}

	public void SetShowShadow(bool value)
	{
		showShadow = value;
	}

	public bool GetShowGrid()
	{
		return showGrid;
	}

	public void SetShowGrid(bool value)
	{
		showGrid = value;
	}

	public bool GetShowLabel()
	{
		return showLabel;
	}

	public void SetShowLabel(bool value)
	{
		showLabel = value;
	}

	public bool GetShowFrame()
	{
		return showFrame;
	}

	public void SetShowFrame(bool value)
	{
		showFrame = value;
	}

	public bool GetShowCaption()
	{
		return showCaption;
	}

	public void SetShowCaption(bool value)
	{
		showCaption = value;
	}

	public AlignmentKind GetAlignment()
	{
		return alignment;
	}

	public void SetAlignment(AlignmentKind value)
	{
		// Accepts the contiguous range from Nearest to Antialias, plus HighQuality on its own. Any
		// other value, including an undefined integer cast to the enum, throws
		// ArgumentOutOfRangeException and leaves alignment unchanged.
		if ((value >= AlignmentKind.Nearest && value <= AlignmentKind.Antialias) || value == AlignmentKind.HighQuality)
		{
			alignment = value;
			return;
		}

		throw new ArgumentOutOfRangeException(StringTable.Lookup(-823306275));
	}

	internal bool GetHasAlignment()
	{
		return hasAlignment;
	}

	/// <summary>
	/// Kept apart from alignment; SetAlignment does not set this flag, so callers must set it for
	/// WriteTo to write the alignment.
	/// </summary>
	internal void SetHasAlignment(bool value)
	{
		hasAlignment = value;
	}

	public Length GetBottomMargin()
	{
		return bottomMargin;
	}

	public void SetBottomMargin(Length value)
	{
		bottomMargin = value;
	}

	public Length GetTopMargin()
	{
		return topMargin;
	}

	public void SetTopMargin(Length value)
	{
		topMargin = value;
	}

	public Length GetRightMargin()
	{
		return rightMargin;
	}

	public void SetRightMargin(Length value)
	{
		rightMargin = value;
	}

	public Length GetLeftMargin()
	{
		return leftMargin;
	}

	public void SetLeftMargin(Length value)
	{
		leftMargin = value;
	}

	public override void WriteTo(ContentWriter writer)
	{
		// Begins and ends the object and the dictionary in matching order around all entries.
		writer.BeginObject(this);
		writer.BeginDictionary();

		// A margin equal to DefaultMargin is left out, so an absent margin entry stands for
		// Length.Normal.
		if (leftMargin != DefaultMargin)
		{
			writer.WriteEntry(StringTable.Lookup(-823306269), EnumLabels.GetLabel(leftMargin));
		}

		if (rightMargin != DefaultMargin)
		{
			writer.WriteEntry(StringTable.Lookup(-823306350), EnumLabels.GetLabel(rightMargin));
		}

		if (topMargin != DefaultMargin)
		{
			writer.WriteEntry(StringTable.Lookup(-823306307), EnumLabels.GetLabel(topMargin));
		}

		if (bottomMargin != DefaultMargin)
		{
			writer.WriteEntry(StringTable.Lookup(-823306323), EnumLabels.GetLabel(bottomMargin));
		}

		// Requires both the hasAlignment flag and a value other than the default; setting
		// alignment back to Nearest writes nothing.
		if (hasAlignment && !alignment.Equals(DefaultAlignment))
		{
			writer.WriteEntry(StringTable.Lookup(-823307171), EnumLabels.GetLabel(alignment));
		}

		// Flags are written only when true, so an absent flag means false.
		if (showCaption)
		{
			writer.WriteBoolEntry(StringTable.Lookup(-823307200), showCaption);
		}

		if (showFrame)
		{
			writer.WriteBoolEntry(StringTable.Lookup(-823307159), showFrame);
		}

		if (showLabel)
		{
			writer.WriteBoolEntry(StringTable.Lookup(-823307243), showLabel);
		}

		if (showGrid)
		{
			writer.WriteBoolEntry(StringTable.Lookup(-823307260), showGrid);
		}

		if (showShadow)
		{
			writer.WriteBoolEntry(StringTable.Lookup(-823307216), showShadow);
		}

		if (showBorder)
		{
			writer.WriteBoolEntry(StringTable.Lookup(-823307043), showBorder);
		}

		writer.EndDictionary();
		writer.EndObject();
	}
}
