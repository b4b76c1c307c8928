using System.Collections.Generic;

/// <summary>
/// The page a form field sits on: its size in points, and the annotations placed on it, which the
/// page object lists.
/// </summary>
internal sealed class ParentContext
{
    private readonly DocumentContext3 context;
    private readonly float width;
    private readonly float height;
    private readonly List<FontComponent> annotations = new List<FontComponent>();

    internal ParentContext(DocumentContext3 context, float width, float height)
    {
        this.context = context;
        this.width = width;
        this.height = height;
    }

    internal DocumentContext3 GetContext()
    {
        return context;
    }

    internal float GetWidth()
    {
        return width;
    }

    internal float GetHeight()
    {
        return height;
    }

    /// <summary>
    /// Places the field's annotation on the page.
    /// </summary>
    internal void AddAnnotation(FontComponent item)
    {
        annotations.Add(item);
    }

    internal List<FontComponent> GetAnnotations()
    {
        return annotations;
    }
}
