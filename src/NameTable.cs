/*
 * Collects pages and writes them as one Pages node. Each added page gets an object number right
 * away. WriteTo then writes the Pages dictionary, listing each page by reference, followed by each
 * page's content stream and page object, in the order the pages were added.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Text;

/// <summary>
/// The page tree: one page object per page, each with its content stream, the shared resources
/// and the annotations of its form fields, under one Pages node.
/// </summary>
internal sealed class NameTable : FontComponent
{
    /// <summary>
    /// One added page: its object number, size in points, content stream and optional annotations.
    /// </summary>
    private sealed class PageEntry
    {
        internal int Number;
        internal SizeF Size;
        internal ContentStreamBuilder Content;
        internal ParentContext Annotations;
    }

    private readonly List<PageEntry> pages = new List<PageEntry>();

    internal NameTable(DocumentContext3 context) : base(context)
    {
    }

    /// <summary>
    /// Adds a page of the given size in points, returning its index.
    /// </summary>
    internal int AddPage(SizeF size, ContentStreamBuilder content, ParentContext annotations)
    {
        PageEntry page = new PageEntry();
        // The number is reserved when the page is added, so the Kids array can refer to pages
        // before their objects are written.
        page.Number = SettingsProvider.AllocateNumber();
        page.Size = size;
        page.Content = content;
        page.Annotations = annotations;
        pages.Add(page);
        // The index is the list position, which is also the page's place in Kids and in output
        // order.
        return pages.Count - 1;
    }

    internal int GetPageCount()
    {
        return pages.Count;
    }

    internal int GetPageNumber(int index)
    {
        return pages[index].Number;
    }

    internal SizeF GetPageSize(int index)
    {
        return pages[index].Size;
    }

    public override void WriteTo(ContentWriter writer)
    {
        writer.BeginObject(this);
        writer.BeginDictionary();
        writer.WriteEntry("/Type", "/Pages", false);
        StringBuilder kids = new StringBuilder("[");
        // Object numbers 12 and 15 give "[12 0 R 15 0 R]".
        for (int i = 0; i < pages.Count; i++)
        {
            if (i > 0)
                kids.Append(' ');
            kids.Append(Reference(pages[i].Number));
        }
        kids.Append(']');
        writer.WriteEntry("/Kids", kids.ToString());
        writer.WriteIntEntry("/Count", pages.Count);
        writer.EndDictionary();
        writer.EndObject();
        foreach (PageEntry page in pages)
        {
            // Each page's content stream goes out just before the page object that refers to it.
            page.Content.WriteTo(writer);
            writer.BeginObject(page.Number);
            writer.BeginDictionary();
            writer.WriteEntry("/Type", "/Page", false);
            writer.WriteEntry("/Parent", GetReference());
            // The MediaBox starts at the origin and spans the stored width and height.
            writer.WriteEntry("/MediaBox", "[0 0 " + NumberFormatter.FormatNumber(page.Size.Width) + " " + NumberFormatter.FormatNumber(page.Size.Height) + "]");
            // Every page points at the same shared resources.
            SettingsProvider.GetResources().WriteReference(writer, "/Resources");
            writer.WriteEntry("/Contents", page.Content.GetReference());
            // No Annots entry is written when annotations are null or empty.
            if (page.Annotations != null && page.Annotations.GetAnnotations().Count > 0)
            {
                StringBuilder annotations = new StringBuilder("[");
                foreach (FontComponent annotation in page.Annotations.GetAnnotations())
                {
                    // Past the opening bracket, a space separates each reference from the one
                    // before.
                    if (annotations.Length > 1)
                        annotations.Append(' ');
                    annotations.Append(annotation.GetReference());
                }
                annotations.Append(']');
                writer.WriteEntry("/Annots", annotations.ToString());
            }
            writer.EndDictionary();
            writer.EndObject();
        }
    }

    /// <summary>
    /// The generation number is always 0.
    /// </summary>
    private static string Reference(int number)
    {
        return number.ToString(CultureInfo.InvariantCulture) + " 0 R";
    }
}
