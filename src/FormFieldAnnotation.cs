/*
 * Reads a data block through four section handlers registered as its operators, and turns each
 * handler passed to WriteObject into string-typed PdfDictionary entries appended to the current
 * annotation list. Reset (or SetPageAnnotations) must run before WriteObject, because the
 * annotation field starts out null and only those two calls assign it. ProcessFirstBlock reads the
 * block at index 0 and then runs the base class's checked read over the size that was reported.
 */
using System;

/// <summary>
/// Reads form field data and collects the entries of the page annotations.
/// </summary>
internal sealed class FormFieldAnnotation : ReadCheckedBase
{
    /// <summary>
    /// Only assigned through SetContentBytes and cleared to null by Reset; nothing in this class
    /// reads it.
    /// </summary>
    private byte[] contentBytes;
    /// <summary>
    /// Stays null until Reset or SetPageAnnotations assigns a list; WriteObject appends every entry
    /// it builds here.
    /// </summary>
    private PageResources pageAnnotations;

    /// <summary>
    /// Creates new object for the specified data block.
    /// </summary>
    /// <param name="block">The data block.</param>
    public FormFieldAnnotation(DataBlock block)
        : base(block, null)
    {
        // Each handler is built over the same block with this object as owner; WriteObject
        // recognises exactly these four handler types.
        SetOperators(new IOperator[] {
            new AttributesSectionHandler(block, this),
            new NumberDataSectionHandler(block, this),
            new DeclarationSectionHandler(block, this),
            new EntrySectionHandler(block, this)
        });

        // The end marker and the start keyword are each stored as one ASCII-encoded byte array in
        // the base class's marker lists.
        endMarkers = new byte[][] { System.Text.Encoding.ASCII.GetBytes(StringTable.Lookup(-823274053)) };
        startKeywords = new byte[][] { System.Text.Encoding.ASCII.GetBytes(StringTable.Lookup(-823274080)) };
    }

    public byte[] GetContentBytes()
    {
        return contentBytes;
    }

    public void SetContentBytes(byte[] value)
    {
        contentBytes = value;
    }

    public PageResources GetPageAnnotations()
    {
        return pageAnnotations;
    }

    public void SetPageAnnotations(PageResources value)
    {
        pageAnnotations = value;
    }

    public void ProcessFirstBlock()
    {
        byte[] header;
        int totalSize;

        // The checked read runs only when TryReadBlock succeeds for index 0, using the total size
        // it reported; the count actually read is discarded.
        if (TryReadBlock(0, out header, out totalSize))
        {
            int readSize;

            base.ReadChecked(totalSize, out readSize);
        }
    }

    public override void Reset()
    {
        // Each Reset call starts a new annotation list and clears the content, so earlier
        // entries are dropped.
        SetPageAnnotations(new PageResources());
        SetContentBytes(null);

        base.Reset();
    }

    /// <summary>
    /// Adds nothing of its own and only forwards to the base class.
    /// </summary>
    protected override void Accept(int index)
    {
        base.Accept(index);
    }

    public override void WriteObject(object item)
    {
        PdfDictionary entry;
        EntrySectionHandler entrySectionHandler;
        AttributesSectionHandler attributesSectionHandler;
        DeclarationSectionHandler declarationSectionHandler;
        NumberDataSectionHandler numberDataSectionHandler;

        // The type tests run in this order. An item that matches none of the four types adds no
        // entry but still reaches base.WriteObject.
        if ((entrySectionHandler = item as EntrySectionHandler) != null)
        {
            GetPageAnnotations().GetEntries().Add(entrySectionHandler.GetEntry());
        }
        else if ((attributesSectionHandler = item as AttributesSectionHandler) != null)
        {
            // An attribute value and a declaration value each become a single string-typed entry
            // under their own fixed key.
            entry = new PdfDictionary();
            entry.SetKey(StringTable.Lookup(-823272881));
            entry.SetValue(attributesSectionHandler.GetValue());
            entry.SetType(PropertyType.String);
            GetPageAnnotations().GetEntries().Add(entry);
        }
        else if ((declarationSectionHandler = item as DeclarationSectionHandler) != null)
        {
            entry = new PdfDictionary();
            entry.SetKey(StringTable.Lookup(-823272844));
            entry.SetValue(declarationSectionHandler.GetValue());
            entry.SetType(PropertyType.String);
            GetPageAnnotations().GetEntries().Add(entry);
        }
        else if ((numberDataSectionHandler = item as NumberDataSectionHandler) != null)
        {
            // Number data yields two entries, the first value and then the second, both typed as
            // String whatever they contain.
            entry = new PdfDictionary();
            entry.SetKey(StringTable.Lookup(-823272862));
            entry.SetValue(numberDataSectionHandler.GetFirst());
            entry.SetType(PropertyType.String);
            GetPageAnnotations().GetEntries().Add(entry);

            entry = new PdfDictionary();
            entry.SetKey(StringTable.Lookup(-823272951));
            entry.SetValue(numberDataSectionHandler.GetSecond());
            entry.SetType(PropertyType.String);
            GetPageAnnotations().GetEntries().Add(entry);
        }

        // Runs for every item, after any entries for it have been added.
        base.WriteObject(item);
    }
}
