/*
 * Holds an item store, a style set and an enabled flag, creating the store and the style set on
 * first access, and renders itself into a given rectangle through a builder.
 */
using System.Drawing;

internal sealed class Renderer
{
	private ue itemStore;

	private ElementWriter styleSet;

	private bool enabled;

	public ContentNode Render(az source, RectangleF bounds, bgn settings)
	{
		ai builder = new ai(new ServiceContainer(source.pig(), settings));
		builder.cdl(this, bounds);
		return builder.cdl();
	}

	public ElementWriter StyleSet()
	{
		if (styleSet == null)
		{
			styleSet = new ElementWriter();
		}
		return styleSet;
	}

	public void SetStyleSet(ElementWriter value)
	{
		styleSet = value;
	}

	public bool IsEnabled()
	{
		return enabled;
	}

	public void SetIsEnabled(bool value)
	{
		enabled = value;
	}

	public ue ItemStore()
	{
		if (itemStore == null)
		{
			itemStore = new ue();
		}
		return itemStore;
	}

	public void SetItemStore(ue value)
	{
		itemStore = value;
	}
}
