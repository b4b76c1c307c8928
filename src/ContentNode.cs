/*
 * A base for tree nodes with a name that stays empty until set, a parent link, and a
 * HeaderCollection made for the node when it is constructed. Subclasses supply Render, which takes
 * an ElementVisitor.
 */
using System.ComponentModel;

[TypeConverter(typeof(ExpandableObjectConverter))]
internal abstract class ContentNode
{
	private HeaderCollection context;
	private ContentNode parent;

	[TableLoad(true)]
	public abstract void Render(ElementVisitor visitor);

	private string name = string.Empty;

	protected ContentNode()
	{
		context = new HeaderCollection(this);
	}

	public string GetName()
	{
		return name;
	}

	public void SetName(string value)
	{
		name = value;
	}

	public ContentNode GetParent()
	{
		return parent;
	}

	public void SetParent(ContentNode value)
	{
		parent = value;
	}

	public HeaderCollection GetContext()
	{
		return context;
	}
}
