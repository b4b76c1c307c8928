using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// The document driver: writes a whole PDF file around the pages given to it. The header comes
/// first; Close writes the rest.
/// </summary>
internal sealed class PdfDocumentWriter
{
    private readonly DocumentContext3 context;
    private readonly StandardSecurityHandler security;
    private readonly ContentWriter writer;
    private readonly byte[] fileId;
    private readonly FontTableWriter catalog;

    internal PdfDocumentWriter(Stream stream, NativeSaveOptions options)
    {
        context = new DocumentContext3(options);
        fileId = CreateFileId();
        if (options.GetEncryption() != null)
            security = new StandardSecurityHandler(options.GetEncryption(), fileId);
        writer = new ContentWriter(stream, security);
        writer.Write("%PDF-1.5");
        writer.WriteLine();
        // A comment of bytes above 127 marks the file as binary.
        writer.WriteBytes(new byte[] { (byte)'%', 0xE2, 0xE3, 0xCF, 0xD3, (byte)'\n' });
        catalog = new FontTableWriter(context);
    }

    internal DocumentContext3 GetContext()
    {
        return context;
    }

    /// <summary>
    /// The interactive form, made on first use; its fields are placed on their pages' annotation
    /// lists.
    /// </summary>
    internal PostTable GetForm()
    {
        return catalog.GetPostTable();
    }

    /// <summary>
    /// Adds a page of the given size in points with its content stream and the annotations of its
    /// form fields (or null); returns its index.
    /// </summary>
    internal int AddPage(float width, float height, ContentStreamBuilder content, ParentContext annotations)
    {
        return catalog.GetNameTable().AddPage(new SizeF(width, height), content, annotations);
    }

    /// <summary>
    /// Adds an outline entry at the given level (1 for the top) pointing at a page added before,
    /// with top the distance in points from the page's top edge.
    /// </summary>
    internal void AddOutline(string title, int level, int pageIndex, float top)
    {
        NameTable pages = catalog.GetNameTable();
        if (pageIndex < 0 || pageIndex >= pages.GetPageCount())
            return;
        catalog.GetHeaderTable().AddEntry(title, level, pages.GetPageNumber(pageIndex), pages.GetPageSize(pageIndex).Height - top);
    }

    /// <summary>
    /// Writes the rest of the file: the catalog with the page tree, outline and form, the shared
    /// resources with the fonts and images they refer to, the document information, the
    /// encryption dictionary, the cross-reference table and the trailer. The stream stays open.
    /// </summary>
    internal void Close()
    {
        catalog.WriteTo(writer);
        context.GetResources().WriteTo(writer);
        int infoNumber = WriteInfo();
        int encryptNumber = WriteEncryption();
        WriteTrailer(catalog.GetObjectNumber(), infoNumber, encryptNumber);
    }

    private int WriteInfo()
    {
        int number = context.AllocateNumber();
        string date = "D:" + DateTime.Now.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture);
        writer.BeginObject(number);
        writer.BeginDictionary();
        writer.WriteEntry("/CreationDate", date, true);
        writer.WriteEntry("/ModDate", date, true);
        writer.EndDictionary();
        writer.EndObject();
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
        writer.BeginObject(number);
        writer.BeginDictionary();
        writer.WriteEntry("/Filter", "/Standard", false);
        writer.WriteIntEntry("/V", security.GetRevision() == 2 ? 1 : 2);
        writer.WriteIntEntry("/R", security.GetRevision());
        writer.WriteIntEntry("/Length", security.GetKeyBits());
        writer.WriteEntry("/O", Hex(security.GetOwnerEntry()));
        writer.WriteEntry("/U", Hex(security.GetUserEntry()));
        writer.WriteIntEntry("/P", security.GetPermissions());
        writer.EndDictionary();
        writer.EndObject();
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
        writer.BeginDictionary();
        writer.WriteIntEntry("/Size", size);
        writer.WriteEntry("/Root", Reference(catalogNumber));
        writer.WriteEntry("/Info", Reference(infoNumber));
        if (encryptNumber != 0)
            writer.WriteEntry("/Encrypt", Reference(encryptNumber));
        string id = Hex(fileId);
        writer.WriteEntry("/ID", "[" + id + " " + id + "]");
        writer.EndDictionary();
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
