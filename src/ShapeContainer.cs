using System.Collections.Generic;
using System;

[Serializable]
internal abstract class ShapeContainer : ContentNode
{
	private readonly List<ContentNode> children = new List<ContentNode>();

	protected ShapeContainer() { }

	public override void Render(ElementVisitor kxVisitor)
	{
		for (int i = 0; i < children.Count; i++)
		{
			children[i].Render(kxVisitor);
		}
	}

	public void InsertChild(int index, ContentNode scene)
	{
		// Parent is set before the insert so the child is never in the list with a stale parent.
		scene.SetParent(this);
		children.Insert(index, scene);
	}

	/// <summary>
	/// 	 Adds a leaf node to the end of the current sub-tree.
	/// </summary>
	/// <param name = "scene">
	/// 	 A <see cref = "ContentNode" /> that is to be added to the parent collection.
	/// </param>
	public int AddChild(ContentNode scene)
	{
		scene.SetParent(this);
		children.Add(scene);
		// Returns the position of the new child, which is the last index.
		return children.Count - 1;
	}

	internal void AppendContainer(ShapeContainer scene)
	{
		// The children are copied into an array first. AddChild reparents them, and they are not
		// removed from the source container, so both lists end up holding them.
		AddChildren(scene.children.ToArray());
	}

	public void RemoveChild(ContentNode scene)
	{
		int index = children.IndexOf(scene);
		if (index != -1)
		{
			// Nodes not in this container are ignored, and their parent is left as it is.
			scene.SetParent(null);
			children.RemoveAt(index);
		}
	}

	public void AddChildren(ContentNode[] scenes)
	{
		for (int i = 0; i < scenes.Length; i++)
			AddChild(scenes[i]);
	}

	public void ClearChildren()
	{
		// Removes children without clearing their parent links, unlike RemoveChild.
		children.Clear();
	}

	/// <summary>
	/// 	Gets the child node at the specified index.
	/// 	In C#, this property is the indexer for the <see cref="ShapeContainer"/> class.
	/// </summary> 
	[System.Runtime.CompilerServices.IndexerName("pfo")]
	public ContentNode this[int childNodeIndex]
	{
		get
		{
			return children[childNodeIndex];
		}
	}

	/// <summary>
	/// 	Gets the number of child node.
	/// </summary>
	public int GetChildCount()
	{
		return children.Count;
	}

	internal int IndexOfChild( ContentNode node) {
		return children.IndexOf(node);
	}
}
