using System;

[Serializable]
internal sealed class StateContainer : ShapeContainer
{
	private object state;

	public StateContainer() { }

	/// <summary>
	/// Base rendering runs only when the visitor's CanEnter returns true.
	/// </summary>
	public override void Render(ElementVisitor visitor)
	{
		if (visitor.CanEnter(this))
		{
			base.Render(visitor);
			visitor.Leave(this);
		}
	}

	public object State()
	{
		return state;
	}

	/// <summary>
	/// Any object is stored as is, and null is accepted.
	/// </summary>
	public void State(object value)
	{
		state = value;
	}
}
