/*
 * Holds a list of glyph items and clones it item by item.
 */
using System;

internal sealed class GlyphBody : ICloneable
{
	private ItemList2 items;

	internal GlyphBody()
	{
		this.items = new ItemList2();
	}

	public ItemList2 GetItems()
	{
		return this.items;
	}

	public object Clone()
	{
		GlyphBody clone = new GlyphBody();
		foreach (IGlyphItem current in this.items)
		{
			// The clone gets its own new list, filled with each item's Duplicate result.
			clone.items.Add(current.Duplicate());
		}
		return clone;
	}
}
