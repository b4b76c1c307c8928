using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// The document driver: writes a whole PDF file around the pages given to it. The header comes
/// first; Close then writes the page objects, the page tree, the shared resources with the fonts
/// and images they refer to, the outline, the document information, the encryption dictionary,
/// the catalog, the cross-reference table and the trailer.
/// </summary>
internal sealed class PdfDocumentWriter
{
    private sealed class PageEntry
    {
        internal int Number;
        internal float Width;
        internal float Height;
        internal ContentStreamBuilder Content;
    }

    private sealed class OutlineItem
    {
        internal int Number;
        internal string Title;
        internal int Level;
        internal int PageIndex;
        internal float Top;
        internal OutlineItem Parent;
        internal readonly List<OutlineItem> Children = new List<OutlineItem>();
    }

    private readonly NativeSaveOptions options;
    private readonly DocumentContext3 context;
    private readonly StandardSecurityHandler security;
    private readonly ContentWriter writer;
    private readonly byte[] fileId;
    private readonly List<PageEntry> pages = new List<PageEntry>();
    private readonly List<OutlineItem> outlines = new List<OutlineItem>();

    internal PdfDocumentWriter(Stream stream, NativeSaveOptions options)
    {
        this.options = options;
        context = new DocumentContext3(options);
        fileId = CreateFileId();
        if (options.GetEncryption() != null)
            security = new StandardSecurityHandler(options.GetEncryption(), fileId);
        writer = new ContentWriter(stream, security);
        writer.Write("%PDF-1.5");
        writer.WriteLine();
        // A comment of bytes above 127 marks the file as binary.
        writer.WriteBytes(new byte[] { (byte)'%', 0xE2, 0xE3, 0xCF, 0xD3, (byte)'\n' });
    }

    internal DocumentContext3 GetContext()
    {
        return context;
    }

    internal StandardSecurityHandler GetSecurity()
    {
        return security;
    }

    /// <summary>
    /// Adds a page of the given size in points with its content stream.
    /// </summary>
    internal void AddPage(float width, float height, ContentStreamBuilder content)
    {
        PageEntry page = new PageEntry();
        page.Number = context.AllocateNumber();
        page.Width = width;
        page.Height = height;
        page.Content = content;
        pages.Add(page);
    }

    /// <summary>
    /// Adds an outline entry at the given level (1 for the top) pointing at a page, with top the
    /// distance in points from the page's top edge.
    /// </summary>
    internal void AddOutline(string title, int level, int pageIndex, float top)
    {
        OutlineItem item = new OutlineItem();
        item.Title = title;
        item.Level = Math.Max(1, level);
        item.PageIndex = pageIndex;
        item.Top = top;
        outlines.Add(item);
    }

    /// <summary>
    /// Writes the rest of the file. The stream stays open.
    /// </summary>
    internal void Close()
    {
        int pagesNumber = context.AllocateNumber();
        ResourceStore resources = context.GetResources();
        foreach (PageEntry page in pages)
        {
            page.Content.WriteTo(writer);
            writer.cin(page.Number);
            writer.nna();
            writer.nmx("/Type", "/Page", false);
            writer.nmz("/Parent", Reference(pagesNumber));
            writer.nmz("/MediaBox", "[0 0 " + NumberFormatter.FormatNumber(page.Width) + " " + NumberFormatter.FormatNumber(page.Height) + "]");
            resources.mrn(writer, "/Resources");
            writer.nmz("/Contents", page.Content.GetReference());
            writer.nnb();
            writer.pjn();
        }
        writer.cin(pagesNumber);
        writer.nna();
        writer.nmx("/Type", "/Pages", false);
        StringBuilder kids = new StringBuilder("[");
        for (int i = 0; i < pages.Count; i++)
        {
            if (i > 0)
                kids.Append(' ');
            kids.Append(Reference(pages[i].Number));
        }
        kids.Append(']');
        writer.nmz("/Kids", kids.ToString());
        writer.nmx("/Count", pages.Count);
        writer.nnb();
        writer.pjn();
        resources.WriteTo(writer);

        int outlineRoot = WriteOutlines();
        int infoNumber = WriteInfo();
        int encryptNumber = WriteEncryption();
        int catalogNumber = context.AllocateNumber();
        writer.cin(catalogNumber);
        writer.nna();
        writer.nmx("/Type", "/Catalog", false);
        writer.nmz("/Pages", Reference(pagesNumber));
        if (outlineRoot != 0)
        {
            writer.nmz("/Outlines", Reference(outlineRoot));
            writer.nmx("/PageMode", "/UseOutlines", false);
        }
        writer.nnb();
        writer.pjn();
        WriteTrailer(catalogNumber, infoNumber, encryptNumber);
    }

    /// <summary>
    /// Builds the outline tree from the entries in order: an entry becomes a child of the latest
    /// entry above its level. Entries deeper than the outline height are left out (a height of 0
    /// keeps every level); entries above the expansion level are shown open.
    /// </summary>
    private int WriteOutlines()
    {
        int height = options.GetOutlineTreeHeight();
        List<OutlineItem> top = new List<OutlineItem>();
        List<OutlineItem> chain = new List<OutlineItem>();
        foreach (OutlineItem item in outlines)
        {
            if ((height > 0 && item.Level > height) || item.PageIndex < 0 || item.PageIndex >= pages.Count)
                continue;
            while (chain.Count > 0 && chain[chain.Count - 1].Level >= item.Level)
                chain.RemoveAt(chain.Count - 1);
            item.Parent = chain.Count > 0 ? chain[chain.Count - 1] : null;
            if (item.Parent == null)
                top.Add(item);
            else
                item.Parent.Children.Add(item);
            item.Number = context.AllocateNumber();
            chain.Add(item);
        }
        if (top.Count == 0)
            return 0;
        int rootNumber = context.AllocateNumber();
        writer.cin(rootNumber);
        writer.nna();
        writer.nmx("/Type", "/Outlines", false);
        writer.nmz("/First", Reference(top[0].Number));
        writer.nmz("/Last", Reference(top[top.Count - 1].Number));
        writer.nmx("/Count", CountVisible(top));
        writer.nnb();
        writer.pjn();
        WriteOutlineLevel(top, rootNumber);
        return rootNumber;
    }

    private int CountVisible(List<OutlineItem> items)
    {
        int count = items.Count;
        foreach (OutlineItem item in items)
        {
            if (IsOpen(item))
                count += CountVisible(item.Children);
        }
        return count;
    }

    private bool IsOpen(OutlineItem item)
    {
        return item.Level < options.GetOutlineTreeExpansionLevel();
    }

    private void WriteOutlineLevel(List<OutlineItem> items, int parentNumber)
    {
        for (int i = 0; i < items.Count; i++)
        {
            OutlineItem item = items[i];
            PageEntry page = pages[item.PageIndex];
            writer.cin(item.Number);
            writer.nna();
            writer.nmx("/Title", item.Title ?? string.Empty, true);
            writer.nmz("/Parent", Reference(parentNumber));
            if (i > 0)
                writer.nmz("/Prev", Reference(items[i - 1].Number));
            if (i < items.Count - 1)
                writer.nmz("/Next", Reference(items[i + 1].Number));
            if (item.Children.Count > 0)
            {
                writer.nmz("/First", Reference(item.Children[0].Number));
                writer.nmz("/Last", Reference(item.Children[item.Children.Count - 1].Number));
                int visible = CountVisible(item.Children);
                writer.nmx("/Count", IsOpen(item) ? visible : -item.Children.Count);
            }
            writer.nmz("/Dest", "[" + Reference(page.Number) + " /XYZ 0 " + NumberFormatter.FormatNumber(page.Height - item.Top) + " 0]");
            writer.nnb();
            writer.pjn();
            WriteOutlineLevel(item.Children, item.Number);
        }
    }

    private int WriteInfo()
    {
        int number = context.AllocateNumber();
        string date = "D:" + DateTime.Now.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture);
        writer.cin(number);
        writer.nna();
        writer.nmx("/CreationDate", date, true);
        writer.nmx("/ModDate", date, true);
        writer.nnb();
        writer.pjn();
        return number;
    }

    /// <summary>
    /// The encryption dictionary of the standard security handler; its strings are written in
    /// hexadecimal and are not themselves encrypted.
    /// </summary>
    private int WriteEncryption()
    {
        if (security == null)
            return 0;
        int number = context.AllocateNumber();
        writer.cin(number);
        writer.nna();
        writer.nmx("/Filter", "/Standard", false);
        writer.nmx("/V", security.GetRevision() == 2 ? 1 : 2);
        writer.nmx("/R", security.GetRevision());
        writer.nmx("/Length", security.GetKeyBits());
        writer.nmz("/O", Hex(security.GetOwnerEntry()));
        writer.nmz("/U", Hex(security.GetUserEntry()));
        writer.nmx("/P", security.GetPermissions());
        writer.nnb();
        writer.pjn();
        return number;
    }

    /// <summary>
    /// Cross-reference table with one entry per object number, then the trailer. A number given
    /// out but never written is listed as free.
    /// </summary>
    private void WriteTrailer(int catalogNumber, int infoNumber, int encryptNumber)
    {
        writer.EnsureLineStart();
        long xrefOffset = writer.GetPosition();
        int size = context.GetLastNumber() + 1;
        SortedDictionary<int, long> offsets = writer.GetOffsets();
        StringBuilder table = new StringBuilder();
        table.Append("xref\n0 ").Append(size.ToString(CultureInfo.InvariantCulture)).Append('\n');
        table.Append("0000000000 65535 f\r\n");
        for (int number = 1; number < size; number++)
        {
            long offset;
            if (offsets.TryGetValue(number, out offset))
                table.Append(offset.ToString("D10", CultureInfo.InvariantCulture)).Append(" 00000 n\r\n");
            else
                table.Append("0000000000 00001 f\r\n");
        }
        writer.Write(table.ToString());
        writer.Write("trailer");
        writer.WriteLine();
        writer.nna();
        writer.nmx("/Size", size);
        writer.nmz("/Root", Reference(catalogNumber));
        writer.nmz("/Info", Reference(infoNumber));
        if (encryptNumber != 0)
            writer.nmz("/Encrypt", Reference(encryptNumber));
        string id = Hex(fileId);
        writer.nmz("/ID", "[" + id + " " + id + "]");
        writer.nnb();
        writer.Write("startxref");
        writer.WriteLine();
        writer.Write(xrefOffset.ToString(CultureInfo.InvariantCulture));
        writer.WriteLine();
        writer.Write("%%EOF");
        writer.WriteLine();
        writer.GetStream().Flush();
    }

    private static string Reference(int number)
    {
        return number.ToString(CultureInfo.InvariantCulture) + " 0 R";
    }

    private static string Hex(byte[] data)
    {
        StringBuilder builder = new StringBuilder(data.Length * 2 + 2);
        builder.Append('<');
        foreach (byte b in data)
            builder.Append(b.ToString("X2", CultureInfo.InvariantCulture));
        builder.Append('>');
        return builder.ToString();
    }

    /// <summary>
    /// File identifier: MD5 of the time and a fresh GUID.
    /// </summary>
    private static byte[] CreateFileId()
    {
        byte[] seed = Encoding.ASCII.GetBytes(DateTime.Now.Ticks.ToString(CultureInfo.InvariantCulture) + Guid.NewGuid().ToString("N"));
        using (MD5 md5 = MD5.Create())
            return md5.ComputeHash(seed);
    }
}
