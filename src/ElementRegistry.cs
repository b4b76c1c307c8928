using System.Collections.Generic;
using Aspose.Xps.XpsModel;

/// <summary>
/// The elements of a page registered by group, each once, in the order registered.
/// </summary>
internal sealed class ElementRegistry
{
    private readonly Dictionary<ElementOptions, List<XpsElement>> groups = new Dictionary<ElementOptions, List<XpsElement>>();

    /// <summary>
    /// Registers the element as content; recursive registers its descendants too.
    /// </summary>
    internal void Register(XpsElement element, bool recursive)
    {
        Register(element, ElementOptions.Content, recursive);
    }

    internal void Register(XpsElement element, ElementOptions options, bool recursive)
    {
        if (element == null)
        {
            return;
        }

        List<XpsElement> group;
        if (!groups.TryGetValue(options, out group))
        {
            group = new List<XpsElement>();
            groups.Add(options, group);
        }

        if (!group.Contains(element))
        {
            group.Add(element);
        }

        if (!recursive)
        {
            return;
        }

        foreach (XpsElement child in element)
        {
            Register(child, options, true);
        }
    }

    /// <summary>
    /// Empties the group.
    /// </summary>
    internal void Clear(ElementOptions options)
    {
        groups.Remove(options);
    }
}
