using System;
using System.Collections.Generic;

/// <summary>
/// One element of a scene document as ContentReader collects it: its name, attributes and text,
/// the property elements inside it (kept raw, by name and in order) and the nodes already built
/// from the node elements inside it. An element with a builder is turned into a node when it
/// closes.
/// </summary>
internal sealed class AttributeValue : IDisposable
{
    private readonly string name;
    private readonly ElementSerializer builder;
    private readonly NamedEntryRegistry attributes;
    private readonly List<AttributeValue> items = new List<AttributeValue>();
    private readonly List<ContentNode> children = new List<ContentNode>();
    private readonly Dictionary<string, ContentNode> namedChildren = new Dictionary<string, ContentNode>();
    private string text;

    public AttributeValue(string name, NamedEntryRegistry attributes)
    {
        this.name = name;
        this.attributes = attributes;
    }

    public AttributeValue(string name, ElementSerializer builder, NamedEntryRegistry attributes)
        : this(name, attributes)
    {
        this.builder = builder;
    }

    /// <summary>
    /// The element name.
    /// </summary>
    public string GetName()
    {
        return name;
    }

    /// <summary>
    /// The text content; null when the element held none.
    /// </summary>
    public string GetText()
    {
        return text;
    }

    public void SetText(string value)
    {
        text = value;
    }

    public bool HasBuilder()
    {
        return builder != null;
    }

    public ElementSerializer GetBuilder()
    {
        return builder;
    }

    public NamedEntryRegistry GetAttributes()
    {
        return attributes;
    }

    public bool HasValues()
    {
        return attributes != null && attributes.GetCount() != 0;
    }

    /// <summary>
    /// The attribute's value; null when the element has no such attribute.
    /// </summary>
    public string GetValue(string key)
    {
        return attributes == null ? null : attributes.Lookup(key);
    }

    /// <summary>
    /// Adds a property element that was not turned into a node.
    /// </summary>
    public void AddChild(AttributeValue item)
    {
        items.Add(item);
    }

    public bool HasAttributes()
    {
        return items.Count != 0;
    }

    /// <summary>
    /// The first property element with the name; null when there is none.
    /// </summary>
    public AttributeValue GetAttribute(string key)
    {
        foreach (AttributeValue item in items)
        {
            if (item.GetName() == key)
            {
                return item;
            }
        }
        return null;
    }

    public IEnumerable<AttributeValue> GetAttributesNamed(string key)
    {
        foreach (AttributeValue item in items)
        {
            if (item.GetName() == key)
            {
                yield return item;
            }
        }
    }

    public IEnumerable<AttributeValue> GetItems()
    {
        return items;
    }

    public AttributeValue GetItem(int index)
    {
        return items[index];
    }

    /// <summary>
    /// Adds a node built from an element inside this one, under that element's name. The first
    /// node of a name is the one found by that name.
    /// </summary>
    public void AddNode(string key, ContentNode node)
    {
        children.Add(node);
        if (!namedChildren.ContainsKey(key))
        {
            namedChildren.Add(key, node);
        }
    }

    public bool HasChildren()
    {
        return children.Count != 0;
    }

    public IEnumerable<ContentNode> GetChildren()
    {
        return children;
    }

    public ContentNode GetChild(string key)
    {
        ContentNode node;
        return namedChildren.TryGetValue(key, out node) ? node : null;
    }

    /// <summary>
    /// The node a property element holds: its first node, or null.
    /// </summary>
    public ContentNode GetContent()
    {
        return children.Count != 0 ? children[0] : null;
    }

    public void Dispose()
    {
        foreach (AttributeValue item in items)
        {
            item.Dispose();
        }
        items.Clear();
        children.Clear();
        namedChildren.Clear();
    }
}
