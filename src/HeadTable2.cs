using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// The document outline. Entries come in document order with a level (1 for the top); an entry
/// becomes a child of the latest entry above its level. Entries deeper than the outline height
/// are left out (a height of 0 keeps every level), and entries above the expansion level are
/// shown open.
/// </summary>
internal sealed class HeadTable2 : FontComponent
{
    private sealed class OutlineItem
    {
        internal int Number;
        internal string Title;
        internal int Level;
        internal int PageNumber;
        internal float Top;
        internal readonly List<OutlineItem> Children = new List<OutlineItem>();
    }

    private readonly List<OutlineItem> top = new List<OutlineItem>();
    private readonly List<OutlineItem> chain = new List<OutlineItem>();

    internal HeadTable2(DocumentContext3 context) : base(context)
    {
    }

    /// <summary>
    /// Adds an entry pointing at a page object, with top the height on the page (in page space)
    /// the view goes to.
    /// </summary>
    internal void AddEntry(string title, int level, int pageNumber, float top)
    {
        int height = SettingsProvider.GetSaveOptions().GetOutlineTreeHeight();
        level = Math.Max(1, level);
        if (height > 0 && level > height)
            return;
        OutlineItem item = new OutlineItem();
        item.Number = SettingsProvider.AllocateNumber();
        item.Title = title ?? string.Empty;
        item.Level = level;
        item.PageNumber = pageNumber;
        item.Top = top;
        while (chain.Count > 0 && chain[chain.Count - 1].Level >= level)
            chain.RemoveAt(chain.Count - 1);
        if (chain.Count == 0)
            this.top.Add(item);
        else
            chain[chain.Count - 1].Children.Add(item);
        chain.Add(item);
    }

    /// <summary>
    /// True while the outline has no entries.
    /// </summary>
    internal bool IsDefault()
    {
        return top.Count == 0;
    }

    public override void WriteTo(ContentWriter writer)
    {
        writer.BeginObject(this);
        writer.BeginDictionary();
        writer.WriteEntry("/Type", "/Outlines", false);
        if (top.Count > 0)
        {
            writer.WriteEntry("/First", Reference(top[0].Number));
            writer.WriteEntry("/Last", Reference(top[top.Count - 1].Number));
        }
        writer.WriteIntEntry("/Count", CountVisible(top));
        writer.EndDictionary();
        writer.EndObject();
        WriteLevel(writer, top, GetObjectNumber());
    }

    private bool IsOpen(OutlineItem item)
    {
        return item.Level < SettingsProvider.GetSaveOptions().GetOutlineTreeExpansionLevel();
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

    private void WriteLevel(ContentWriter writer, List<OutlineItem> items, int parentNumber)
    {
        for (int i = 0; i < items.Count; i++)
        {
            OutlineItem item = items[i];
            writer.BeginObject(item.Number);
            writer.BeginDictionary();
            writer.WriteEntry("/Title", item.Title, true);
            writer.WriteEntry("/Parent", Reference(parentNumber));
            if (i > 0)
                writer.WriteEntry("/Prev", Reference(items[i - 1].Number));
            if (i < items.Count - 1)
                writer.WriteEntry("/Next", Reference(items[i + 1].Number));
            if (item.Children.Count > 0)
            {
                writer.WriteEntry("/First", Reference(item.Children[0].Number));
                writer.WriteEntry("/Last", Reference(item.Children[item.Children.Count - 1].Number));
                writer.WriteIntEntry("/Count", IsOpen(item) ? CountVisible(item.Children) : -item.Children.Count);
            }
            writer.WriteEntry("/Dest", "[" + Reference(item.PageNumber) + " /XYZ 0 " + NumberFormatter.FormatNumber(item.Top) + " 0]");
            writer.EndDictionary();
            writer.EndObject();
            WriteLevel(writer, item.Children, item.Number);
        }
    }

    private static string Reference(int number)
    {
        return number.ToString(CultureInfo.InvariantCulture) + " 0 R";
    }
}
