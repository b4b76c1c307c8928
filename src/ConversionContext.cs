using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Aspose.Xps.XpsModel;

/// <summary>
/// The state of one XPS save: the pages to put out with their package numbers, the file resources
/// they use, and the page part being written. Page parts are named as the document parts list
/// them (by page number in the package, in the document's folder); each page part is related to
/// the fonts, images and colour profiles it uses, which are copied into the package once.
/// </summary>
internal sealed class ConversionContext
{
    private readonly DocumentContext2 documentContext;
    private readonly PackageSource package;

    /// <summary>
    /// The pages collected for the save, with their document, by page number in the package.
    /// </summary>
    private readonly Dictionary<PageDocument, KeyValuePair<int, DocumentEntry>> documents = new Dictionary<PageDocument, KeyValuePair<int, DocumentEntry>>();
    private readonly Dictionary<PageDocument, int> numbers = new Dictionary<PageDocument, int>();
    private readonly List<PageDocument> pages = new List<PageDocument>();

    /// <summary>
    /// The file resources of the collected pages, by the part name they are written under.
    /// </summary>
    private readonly Dictionary<string, XpsFileResource> fileResources = new Dictionary<string, XpsFileResource>(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// The part names related from the page being written.
    /// </summary>
    private readonly HashSet<string> pageResources = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

    private bool collected;
    private PageDocument page;
    private TicketOptions part;

    internal ConversionContext(DocumentContext2 documentContext, PackageSource package)
    {
        this.documentContext = documentContext;
        this.package = package;
    }

    /// <summary>
    /// Collects the selected page of the selected document: it takes the next page number of the
    /// package, and the file resources it uses are noted.
    /// </summary>
    internal void CollectCurrentPage()
    {
        if (collected)
        {
            throw new InvalidOperationException("Pages are collected before the save writes them.");
        }

        PageDocument current = documentContext.GetCurrentPage().Value;
        if (current == null || numbers.ContainsKey(current))
        {
            return;
        }

        pages.Add(current);
        numbers.Add(current, pages.Count);
        documents.Add(current, documentContext.GetCurrentDocument());
        CollectResources(current.Page());
    }

    /// <summary>
    /// Ends the collection: from here on the collected pages are written.
    /// </summary>
    internal void EndCollection()
    {
        collected = true;
    }

    /// <summary>
    /// Starts writing the page: the save position moves to it, so its ticket is named after it.
    /// </summary>
    internal void BeginPage(PageDocument pageDocument)
    {
        int number;
        if (!numbers.TryGetValue(pageDocument, out number))
        {
            throw new ArgumentException("The page was not collected for this save.");
        }

        page = pageDocument;
        part = null;
        pageResources.Clear();
        documentContext.DocumentEntry(documents[pageDocument]);
        documentContext.PageEntry(new KeyValuePair<int, PageDocument>(number, pageDocument));
    }

    /// <summary>
    /// Adds the part of the page being written to the package, named as its document lists it.
    /// </summary>
    internal void AddPagePart()
    {
        if (page == null)
        {
            throw new InvalidOperationException("No page is being written.");
        }

        part = new TicketOptions(GetPartName(page), StringTable.Lookup(-823304955));
        package.GetParts().AddOrReplace(part);
    }

    /// <summary>
    /// Relates the page being written to the file resource of the part name, copying the resource
    /// into the package the first time. A resource with no part name is not put out.
    /// </summary>
    internal void AddPageResource(string resourceName)
    {
        if (string.IsNullOrEmpty(resourceName) || part == null)
        {
            return;
        }

        string name = ToPartName(resourceName);
        if (!pageResources.Add(name))
        {
            return;
        }

        XpsFileResource resource;
        fileResources.TryGetValue(name, out resource);
        if (package.GetParts().Find(name) == null)
        {
            Stream content = resource != null ? resource.GetContent() : null;
            TicketOptions sourcePart = content == null ? documentContext.GetPackagePart(resourceName) : null;
            if (content == null && sourcePart != null)
            {
                content = sourcePart.GetStream();
            }

            if (content == null)
            {
                return;
            }

            MemoryStream copy = new MemoryStream();
            long position = content.Position;
            content.Position = 0;
            content.CopyTo(copy);
            content.Position = position;
            copy.Position = 0;
            string contentType = resource != null ? resource.GetContentType() : sourcePart.GetContentType();
            package.GetParts().AddOrReplace(new TicketOptions(name, contentType, copy));
        }

        string relationshipType = resource != null ? resource.GetRelationshipType() : null;
        part.GetRelationships().Add(relationshipType ?? StringTable.Lookup(-823305047), name, false);
    }

    /// <summary>
    /// Ends the page being written; its part stays available for its ticket relationship.
    /// </summary>
    internal void EndPage(PageDocument pageDocument)
    {
        if (!ReferenceEquals(pageDocument, page))
        {
            throw new ArgumentException("The page is not the one being written.");
        }

        pageResources.Clear();
    }

    /// <summary>
    /// The part of the page being written.
    /// </summary>
    internal TicketOptions rtx()
    {
        return part;
    }

    /// <summary>
    /// The part the page markup is written to.
    /// </summary>
    internal TicketOptions GetPartWriter()
    {
        return part;
    }

    /// <summary>
    /// The page being written.
    /// </summary>
    internal PageDocument GetDocument()
    {
        return page;
    }

    /// <summary>
    /// Ends the save: the state of the save is cleared, so the next save collects afresh.
    /// </summary>
    internal void Reset()
    {
        pages.Clear();
        numbers.Clear();
        documents.Clear();
        fileResources.Clear();
        pageResources.Clear();
        page = null;
        collected = false;
    }

    /// <summary>
    /// The name to write for an element name that is no valid XPS name (letters, digits and
    /// underscores, not starting with a digit), or null when the name is written as it is.
    /// </summary>
    internal string GetNameAttribute(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return null;
        }

        StringBuilder valid = new StringBuilder(name.Length + 1);
        if (char.IsDigit(name[0]))
        {
            valid.Append('_');
        }

        foreach (char c in name)
        {
            valid.Append(char.IsLetterOrDigit(c) || c == '_' ? c : '_');
        }

        string result = valid.ToString();
        return result == name ? null : result;
    }

    /// <summary>
    /// True when the link's target can be written: an element with a name on a page of this save,
    /// or a named anchor.
    /// </summary>
    internal bool TryGetNameAttribute(XpsElementLinkTarget target)
    {
        if (!string.IsNullOrEmpty(target.GetAnchor()))
        {
            return true;
        }

        XpsElement element = target.GetElement();
        return element != null && GetTargetName(element) != null && FindPage(element) != null;
    }

    /// <summary>
    /// The URI a hyperlink is written with: an external target's URI, or the part of the page
    /// that holds the target element followed by the element's name.
    /// </summary>
    internal string GetHyperlinkTarget(XpsHyperlinkTarget target)
    {
        XpsExternalLinkTarget external = target as XpsExternalLinkTarget;
        if (external != null)
        {
            return external.GetTargetUri();
        }

        XpsElementLinkTarget link = target as XpsElementLinkTarget;
        if (link == null)
        {
            return null;
        }

        if (!string.IsNullOrEmpty(link.GetAnchor()))
        {
            return '#' + link.GetAnchor();
        }

        PageDocument targetPage = link.GetElement() == null ? null : FindPage(link.GetElement());
        string name = link.GetElement() == null ? null : GetTargetName(link.GetElement());
        if (targetPage == null || name == null)
        {
            return null;
        }

        return GetPartName(targetPage) + '#' + (GetNameAttribute(name) ?? name);
    }

    private string GetTargetName(XpsElement element)
    {
        XpsContentElement content = element as XpsContentElement;
        if (content != null)
        {
            return string.IsNullOrEmpty(content.Name) ? null : content.Name;
        }

        XpsPage targetPage = element as XpsPage;
        return targetPage == null || string.IsNullOrEmpty(targetPage.Name) ? null : targetPage.Name;
    }

    private PageDocument FindPage(XpsElement element)
    {
        foreach (PageDocument candidate in pages)
        {
            if (Contains(candidate.Page(), element))
            {
                return candidate;
            }
        }

        return null;
    }

    private static bool Contains(XpsElement container, XpsElement element)
    {
        if (ReferenceEquals(container, element))
        {
            return true;
        }

        foreach (XpsElement child in container)
        {
            if (Contains(child, element))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// The page part name: the name its document lists it under, in the document's folder.
    /// </summary>
    private string GetPartName(PageDocument pageDocument)
    {
        string documentPath = documents[pageDocument].Value == null ? null : documents[pageDocument].Value.GetPath();
        string folder = string.IsNullOrEmpty(documentPath) ? string.Empty : (Path.GetDirectoryName(documentPath) ?? string.Empty).Replace('\\', '/').TrimEnd('/');
        return ToPartName(folder + '/' + string.Format(StringTable.Lookup(-823304856), numbers[pageDocument]));
    }

    private static string ToPartName(string name)
    {
        string normalized = DashArrayFormatter.Normalize(name);
        return normalized.StartsWith("/", StringComparison.Ordinal) ? normalized : "/" + normalized;
    }

    /// <summary>
    /// Notes the file resources the element and its descendants use, by their part name.
    /// </summary>
    private void CollectResources(XpsElement element)
    {
        if (element == null)
        {
            return;
        }

        XpsGlyphs glyphs = element as XpsGlyphs;
        if (glyphs != null)
        {
            AddResource(glyphs.Font);
            CollectBrush(glyphs.Fill);
            CollectBrush(glyphs.OpacityMask);
        }

        XpsPath path = element as XpsPath;
        if (path != null)
        {
            CollectBrush(path.Fill);
            CollectBrush(path.Stroke);
            CollectBrush(path.OpacityMask);
        }

        XpsCanvas canvas = element as XpsCanvas;
        if (canvas != null)
        {
            CollectBrush(canvas.OpacityMask);
        }

        foreach (XpsElement child in element)
        {
            CollectResources(child);
        }
    }

    private void CollectBrush(XpsBrush brush)
    {
        XpsImageBrush image = brush as XpsImageBrush;
        if (image != null)
        {
            AddResource(image.Image);
        }

        XpsSolidColorBrush solid = brush as XpsSolidColorBrush;
        if (solid != null && solid.Color is XpsIccBasedColor)
        {
            AddResource(((XpsIccBasedColor)solid.Color).IccProfile);
        }

        XpsGradientBrush gradient = brush as XpsGradientBrush;
        if (gradient != null && gradient.GradientStops != null)
        {
            foreach (XpsGradientStop stop in gradient.GradientStops)
            {
                if (stop.Color is XpsIccBasedColor)
                {
                    AddResource(((XpsIccBasedColor)stop.Color).IccProfile);
                }
            }
        }

        XpsVisualBrush visual = brush as XpsVisualBrush;
        if (visual != null)
        {
            CollectResources(visual.Visual);
        }
    }

    private void AddResource(XpsFileResource resource)
    {
        if (resource == null)
        {
            return;
        }

        if (resource._ExternalResource || string.IsNullOrEmpty(resource.GetPath()))
        {
            PlaceResource(resource);
        }

        fileResources[ToPartName(resource.GetPath())] = resource;
    }

    /// <summary>
    /// Gives a resource that has no part yet (one read from a file, a stream or the installed
    /// fonts) a part name of its own: a new GUID in the resources folder, with the extension of
    /// its kind. A font's content becomes what its part holds, the first bytes obfuscated with
    /// that GUID, as XpsFont reads a font part back.
    /// </summary>
    private static void PlaceResource(XpsFileResource resource)
    {
        string name = "/Resources/" + Guid.NewGuid().ToString() + GetPartExtension(resource);
        if (resource is XpsFont)
        {
            // The XOR with the name's key that DecodeFontStream undoes is its own inverse.
            MemoryStream obfuscated = new MemoryStream();
            resource.GetContent().Position = 0;
            XpsFont.DecodeFontStream(resource.GetContent(), Path.GetFileName(name), obfuscated);
            obfuscated.Position = 0;
            resource.content = obfuscated;
        }

        resource.SetPath(name);
        resource.MarkEmbedded();
    }

    private static string GetPartExtension(XpsFileResource resource)
    {
        if (resource is XpsFont)
        {
            // The two names under which XpsFont.LoadFontData reads an obfuscated font.
            return Path.GetExtension(resource.GetPath() ?? string.Empty).ToLowerInvariant() == ".ttc" ? ".ttc" : ".ttf";
        }

        return resource is XpsImage ? "." + ((XpsImage)resource).GetExtension() : ".icc";
    }
}
