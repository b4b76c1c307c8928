/*
 * Reads names from a binary buffer made of a fixed header followed by name data. The 32-bit value
 * at offset 0 chooses the layout. In the compressed format, each index maps straight into the
 * built-in name table. In the indexed format, a 16-bit count at offset 32 and a 16-bit entry per
 * name from offset 34 map each index either to a built-in name or, from builtInCount upward, to an
 * extra name. Any other format value gives an entry count of -1, so GetString rejects every index.
 */
using System;
using System.Collections.Generic;

internal sealed class StringPoolReader : BinaryReaderBase
{
    /// <summary>
    /// Names stored after the built-in ones.
    /// </summary>
    private readonly List<string> extraNames = new List<string>();

    private StringPoolReader(FontDataSource document, ByteSource chartDocument) : base(document, chartDocument)
    {
    }

    /// <summary>
    /// Format value that selects the layout where an index is used directly as a position in
    /// builtInNames.
    /// </summary>
    private static int compressedFormat = 0x00010000;

    /// <summary>
    /// Format value that selects the layout with an explicit entry array at offset 34 and
    /// length-prefixed names after it.
    /// </summary>
    private static int indexedFormat = 0x00020000;

    /// <summary>
    /// Entry values below this select builtInNames; values at or above it select extra names, with
    /// this value subtracted.
    /// </summary>
    private static int builtInCount = 258;

    /// <summary>
    /// Looked up by entry value, so the order of this table must stay as it is: stored entries
    /// refer to names by position.
    /// </summary>
    private static string[] builtInNames = new string[]
    {
        "", "ATTRIBUTE", "BITMAP", "BOLD",
        "BORDERS", "CANCEL", "CELL", "CENSUS", "CLIP",
        "COLUMN", "COMMAND", "BUILDIN", "COPY",
        "CUT", "DATE", "DECIMALS", "DELETE",
        "DEVELOPMENT;TOOL", "DIALOG", "DIVIDE", "DOC",
        "DOCUMENTS", "ECHO", "EDITION", "ERROR",
        "EVALUATE", "FILE.DELETE", "FILE.DELETE.DIR", "FILES",
        "FILL", "FILL.AUTO.OFF", "FILL.AUTO.ON", "FILL.DOWN", "FILL.GROUP", "FILL.LEFT",
        "FILL.RIGHT", "FILL.UP", "FILTER",
        "FONT", "FORMAT", "FORMAT.AUTO", "FORMAT.FONT", "FORMAT.LEGEND",
        "FORMAT.MOVE", "FORMAT.OVERLAY", "FORMAT.SHAPE", "FORMAT.SIZE",
        "FORMAT.TEXT", "FORMULA", "FORMULA.FILL", "FORMULA.FIND", "FORMULA.GOTO",
        "FORMULA.REPLACE", "FREEZE.PANES", "FUNCTION", "GALLERY.AREA", "GALLERY.BAR",
        "GALLERY.BUBBLE", "GALLERY.COLUMN", "GALLERY.DOUGHNUT", "GALLERY.LINE",
        "GALLERY.PIE", "GALLERY.RADAR", "GET.CELL", "GET.DOCUMENT",
        "GET.WINDOW", "GET.LINK.INFO", "GET.NAMES", "GET.TOOLBAR", "GOAL.SEEK",
        "GOTO", "HELP.TOPICS", "HIDE", "HIDE.DIALOG", "IF",
        "INPUT", "ITALIC", "LEGEND", "LEGEND.NONE", "LINE",
        "LIST", "LOAD", "MAIN", "MAX", "MEMORY",
        "NAMES", "NAMES.SET", "NEW", "NEW.PLOT",
        "NEW.TABLE", "NEW.WINDOW", "NEXT", "OBJECT.PROPERTIES", "OBJECT.PROTECTION",
        "OFFSET", "OPEN", "OPEN.MAIL", "OPEN.TEXT", "OPTIONS.CALCULATION",
        "OPTIONS.EDIT", "OPTIONS.GENERAL", "OPTIONS.VIEW", "OVERLAY", "PAGE.SETUP",
        "PARSE", "PASTE", "PASTE.CONSOLIDATE", "PASTE.LINK", "PASTE.SPECIAL", "PATTERNS",
        "PAUSE", "PIVOT.ADD.DATA", "POKE", "POST.DOCUMENT",
        "PRINT", "PRINT.PREVIEW", "PROMPT", "QUIT",
        "RECORD", "REGISTER.ID", "RELREF", "RENAME.COMMAND",
        "REPLACE", "RESTART", "RESULT", "RETURN",
        "SELECT", "SET.UPDATE.STATUS", "SHORT.MENUS", "SHOW.DETAIL",
        "SHOW.DIALOG", "SHOW.INFO", "SIZE",
        "SUBTOTAL", "SUM", "TERMINATE", "TEXT.BOTH",
        "TEXT.HORZ", "TEXT.VERT", "TEXT.VERT.TEXT", "TICK_LABEL",
        "TOOLBAR.STATUS", "TTEST", "TYPE", "WINDOW.MAXIMIZE",
        "UNCHECKED", "UNDO", "UNGROUP", "UNHIDE",
        "UNLOCKED", "VIEW.3D", "WEIGHT", "WINDOW.MINIMIZE",
        "WINDOWS", "WINDOW.RESTORE", "WINDOW.WIDTH", "WORKBOOK.ADD",
        "WORKBOOK.DELETE", "WORKBOOK.HIDE", "WORKBOOK.INSERT", "WORKBOOK.MOVE",
        "WORKBOOK.NEW", "WORKBOOK.NEXT", "WORKBOOK.OPTIONS", "WORKBOOK.PREVIOUS",
        "WORKBOOK.TAB.SPLIT", "WORKBOOK.UNHIDE", "WORKBOOK.WINDOW", "WORKBOOK.WINDOW.MOVE",
        "WORKBOOK.SIZE", "ZOOM", "INTL", "IsoBox", "BOX",
        "EDIT.TOOL", "GALLERY.BOX", "BRING.TO.FRONT", "SEND.TO.BACK",
        "MODULE.APPLY.STYLE", "APPLY.NAMES", "CHANGE.LINK", "CLOSE",
        "COMBINATION", "PREFERRED", "VALIDATION", "GALLERY.RADAR.AXES",
        "GALLERY.RADAR.FILLED", "GALLERY.SCATTER.CONNECTED", "FORMAT.TEXTBOX",
        "LBL", "WRITE.RESERVED", "EDIT.TABLE", "FILL.DOWN.FORMATS", "CLEAR",
        "PIVOT.WIZARD", "NEW.FONT", "NEXT.LABEL", "PROTECT.DOCUMENT", "WORKSPACE",
        "FORMULA.PARSE", "FON.DV", "PASSWORD", "STYLE",
        "SUBSCRIPT", "SUPERSCRIPT", "PARSE.TO.COLUMNS", "INSERT.TABLE",
        "PIVOT.SHOW", "FULL.SCREEN", "WORKBOOK.NAME", "DATA.DELETE",
        "GALLERY.SURFACE", "FONT.PROPERTIES", "MACRO.OPTIONS",
        "WORKBOOK.VISIBLE", "WORKBOOK.ICON", "INSERT.OBJECT", "WORKBOOK.FORMULAS",
        "WORKBOOK.PROTECT", "OBJECT.PROPERTIES.CELL", "PIVOT.CACLULATEDFILED",
        "PIVOT.PROPERTY", "MSGBOX", "OPEN.LINKS",
        "DELETE.FORMAT", "CONSOLIDATE", "SOLVER",
        "FIND.FILE", "ACTIVATE", "RESTORE.TOOLBAR", "FORMAT.WORKBENCH", "SETM",
        "GET.VISUALD.BASIC", "TEXTM", "ACTIVATE.MICROSOFT.APP", "CONSILIDATE.OPTIONS", "PROPERTIES",
        "WORKBOOK.ROUTE", "ROUTING.SLIP", "ROUTE.DOCUMENT", "MAILLEADER",
        "CONTIURE.OODD", "PIVOT.OPTIONS.2", "GALLEYR.PYRAMID", "MODULE.LOADER",
        "ERROR.BAR", "DATA.LABELS", "WORKBOOK.CUSTOMIZE",
        "LOGOFF", "LOGON", "SETUP.TEMPLATE", "DATA.PIVOT.FIELD.PROPERTIES",
        "PIVOT.FIELD.GROUPING", "WORKBOOK.MOVE.2", "WORKBOOK.COPY",
        "INSERT.PIVOT.TABLE", "WORKBOOK.OPTIONS.2", "WORKBOOK.EDIT", "MHSHAL"
    };

    /// <summary>
    /// Gets the format flag.
    /// </summary>
    public int Format()
    {
        // Header fields sit at fixed byte offsets: format at 0, version at 4, item count at 8,
        // total size at 12, and four 32-bit values at 16 through 28.
        return BinaryBuffer.ReadInt32(0);
    }

    /// <summary>
    /// Gets the version.
    /// </summary>
    public int Version()
    {
        return BinaryBuffer.ReadInt32(4);
    }

    /// <summary>
    /// Gets the item count.
    /// </summary>
    public int ItemCount()
    {
        return BinaryBuffer.ReadFWord(8);
    }

    public long TotalSize()
    {
        return BinaryBuffer.ReadUInt32(12);
    }

    public bool IsLarge()
    {
        // Any nonzero total size counts as large; zero does not.
        return (TotalSize() != 0);
    }

    public long Offset16()
    {
        return BinaryBuffer.ReadUInt32(16);
    }

    public long Offset20()
    {
        return BinaryBuffer.ReadUInt32(20);
    }

    public long Offset24()
    {
        return BinaryBuffer.ReadUInt32(24);
    }

    public long Offset28()
    {
        return BinaryBuffer.ReadUInt32(28);
    }

    /// <summary>
    /// Gets the name count.
    /// </summary>
    public int GetEntryCount()
    {
        // Format() is compared against both constants on every call; the result is not cached.
        if (Format() == compressedFormat)
        {
            return builtInCount;
        }
        else if (Format() == indexedFormat)
        {
            return BinaryBuffer.ReadUInt16(32);
        }

        // Unknown formats give -1, which the range check in GetString treats as having no valid
        // index.
        return -1;
    }

    /// <summary>
    /// Gets the name.
    /// </summary>
    /// <param name="index">The index.</param>
    public string GetString(int index)
    {
        // For example, in the indexed format an index of 4 passes only when the count at offset 32
        // is at least 5.
        if ((index < 0) || (index >= GetEntryCount()))
        {
            throw new IndexOutOfRangeException();
        }

        int it = 0;
        if (Format() == compressedFormat)
        {
            // In the compressed format the index itself is the entry value, so index 10 gives
            // builtInNames[10].
            it = index;
        }
        else if (Format() == indexedFormat)
        {
            // Each entry is two bytes wide, so index 3 reads the entry at 34 + 6 = 40. The entry's
            // value, not the index, then chooses the name.
            it = BinaryBuffer.ReadUInt16(34 + 2 * index);
        }

        if (it < builtInCount)
        {
            return builtInNames[it];
        }

        // An entry value of 260 selects extra name 260 - 258 = 2.
        return ExtraNames()[it - builtInCount];
    }

    private List<string> ExtraNames()
    {
        return extraNames;
    }

    private List<string> ReadExtraNames()
    {
        List<string> list = null;

        // Only the indexed format stores extra names after its entry array.
        if (Format() == indexedFormat)
        {
            list = new List<string>();

            // add extra names
            int it = 34 + 2 * GetEntryCount();
            // Name data starts right after the entry array: with 5 entries, the first length byte
            // is at 34 + 10 = 44. Each name is one length byte followed by that many bytes, and
            // reading stops once the position reaches rbs().
            while (it < rbs())
            {
                // get name length
                int len = BinaryBuffer.ReadByte(it);
                // A length byte of 0 gives an empty array and so an empty name.
                byte[] ptr = new byte[len];
                BinaryBuffer.ReadBytes(it + 1, ptr, 0, len);
                try
                {
                    // The encoding is looked up again for every name. An ArgumentException from
                    // the lookup or from decoding drops only that name, and the position still
                    // advances past it.
                    var dir = System.Text.Encoding.GetEncoding("Windows-1252");
                    list.Add(dir.GetString(ptr));
                }
                catch (ArgumentException)
                {
                    // Names that cannot be decoded are skipped.
                }

                // Skips the length byte plus the name bytes. For example, a length of 3 at
                // position 44 moves the position to 48.
                it += 1 + len;
            }
        }
        else if (Format() == compressedFormat)
        {
            // The compressed format has no extra-name data, so listing is refused here. Any format
            // other than the two known ones returns null.
            throw new InvalidOperationException("Getting exsternal names list for compressed is not supported. See InternalReference.Name(int index) method to get nams by index");
        }

        return list;
    }

    /// <summary>
    /// Nested reader that only forwards the document, together with either a BigEndianWriter or a
    /// ByteSource, to SubReaderBase.
    /// </summary>
    internal sealed class SubReader : SubReaderBase
    {
        protected SubReader(FontDataSource document, BigEndianWriter libManager) : base(document, libManager)
        {
        }

        protected SubReader(FontDataSource document, ByteSource chartDocument)
            : base(document, chartDocument)
        {
        }
    }
}
