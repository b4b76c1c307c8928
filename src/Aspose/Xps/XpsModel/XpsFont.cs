/*
 * Represents a font resource, built either from a system font chosen by name and style or from
 * font bytes read from a stream, and shared per container through the base class's key lookup. For
 * stream-built fonts, the bytes are parsed once into FontMetrics2. .ttf and .ttc data first pass
 * through DecodeFontStream, which XORs the leading bytes with the GUID in the file name. For .ttc
 * and .odttf the full name of the first face is read from the font's name table and used to select
 * the face to read.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;


namespace Aspose.Xps.XpsModel
{
    /// <summary>
    /// Represents font in the XPS-container.
    /// </summary>
    /// <example>
    /// This example shows how to set the font embedding mode in an existing document.
    /// <code class="text-cs">
    /// using System;
    /// using System.Drawing;
    /// using Aspose.Xps.FileFormats.Ttf;
    /// using Aspose.Xps.XpsModel;
    /// 
    /// namespace Aspose.Xps.Examples.CSharp.XpsModel
    /// {
    ///     class FontEmbedding_DynamicOpen
    ///     {
    ///         public static void Run()
    ///         {
    ///             // Load the document.
    ///             XpsDocument XpsDoc = new XpsDocument(@"Source.xps", FileAccess.ReadWrite);
    /// 
    ///             // Set Default font embedding mode for all not embedded fonts.
    ///             XpsDoc.SetEmbeddingMode(XpsFontEmbeddingMode.Default);
    /// 
    ///             // Close the document in a way that will allow to save changes.
    ///             XpsDoc.Close(true);
    ///         }
    ///     }
    /// }   
    /// </code>
    /// </example>
	public sealed class XpsFont : XpsFileResource
    {
        /// <summary>
        /// _Name and _Style are read only when loading a system font. _Font stays null until Load
        /// finds a system font or CheckDataResource parses the bytes.
        /// </summary>
        string _Name;
        FontStyle _Style;
        FontMetrics2 _Font;

        /// <summary>
        /// The base constructor marks the font external without loading, so _Name and _Style are
        /// set before Load runs.
        /// </summary>
        private XpsFont(DocumentContext2 container, string scr, FontStyle style)
            : base(container, true)
        {
            _Name = scr;
            _Style = style;
            Load();
        }

        private XpsFont(DocumentContext2 container, Stream fontStream, bool isExternalResource = false)
            : base(container, fontStream, isExternalResource)
        {
        }

        /// <summary>
        /// The font file that FontManager finds for the name and style is copied into memory. When
        /// that file comes from a FileStream, its real path is kept as filePath.
        /// </summary>
        internal override void Load()
        {
            if (_ExternalResource)
            {
                content = new MemoryStream();
                _Font = FontManager.GetInstance().GetFontFromName(_Name, _Style, string.Empty);
                using (Stream resourceStream = _Font.GetFontFile().OpenStream())
                {
                    if (resourceStream is FileStream)
                    {
                        filePath = ((FileStream)resourceStream).Name;
                    }
                    DashArrayFormatter.CopyStream(resourceStream, content);
                }
            }
            else
            {
                filePath = DashArrayFormatter.Normalize(filePath);
                content = store.GetPackagePart(filePath).GetStream();
            }
        }

        internal FontMetrics2 GetPlatformFont()
        {
    		return _Font;
    	}

        /// <summary>
        /// Load has already run in the constructor, so the font file is read even when an equal
        /// cached font is returned instead.
        /// </summary>
        internal static XpsFont CreateFromSystemFont(DocumentContext2 container, string scr, FontStyle style)
        {
            return ResolveCached(container, new XpsFont(container, scr, style));
        }

        /// <summary>
        /// Starts from an empty content stream. If ResolveFromStream returns a cached instance, its
        /// parsed metrics are kept because CheckDataResource returns early.
        /// </summary>
        internal static XpsFont CreateFromStream(DocumentContext2 container, Stream fontFileStream, string scr, bool isExternalResource)
        {
            XpsFont result = new XpsFont(container, (Stream)null, isExternalResource);
            result = ResolveFromStream(container, result, fontFileStream);
            CheckDataResource(result, scr);
            return result;
        }

        internal override string GetContentType()
        {
            return "font";
        }

        internal override string GetRelationshipType()
        {
            return "http://schemas.microsoft.com/xps/2005/06/required-resource";
        }

        /// <summary>
        /// Parses the content only once. The stream is rewound before parsing and again afterwards
        /// so later readers start at 0.
        /// </summary>
        static void CheckDataResource(XpsFont fileResource, string scr)
        {
			if(fileResource.GetPlatformFont() != null)
				return;
            try
            {
                fileResource.content.Seek(0, SeekOrigin.Begin);
                fileResource._Font = XpsFont.LoadFontData(fileResource.content, scr);
            }
            finally
            {
                fileResource.content.Seek(0, SeekOrigin.Begin);
            }
        }

        /// <summary>
        /// The extension, compared case-insensitively, decides the path. .ttf and .ttc pass through
        /// DecodeFontStream; .ttf is read with an empty face name, and .ttc needs its first face's
        /// name or throws InvalidOperationException. .odttf is read by its first face's name and
        /// yields null when none is found. Any other extension is read with an empty name.
        /// </summary>
        static FontMetrics2 LoadFontData(Stream sin, string fileName)
        {
            FontMetrics2 result = null;

            string ext = Path.GetExtension(fileName).ToLower();

            TrueTypeFont fdr = new TrueTypeFont();
            if (ext == ".ttf" || ext == ".ttc")
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    // DecodeFontStream gets the bare file name because it takes its GUID from the
                    // part before the first dot.
                    DecodeFontStream(sin, Path.GetFileName(fileName), ms);

                    FontData ttfStream = new ByteArrayFontSource(ms.ToArray());
                    if (ext == ".ttf")
                    {
                        result = fdr.ReadFont(ttfStream, string.Empty);
                    }
                    else
                    {
                        string name;
                        if (GetTtfFontName(new FontReader(ms), out name))
                        {
                            result = fdr.ReadFont(ttfStream, name);
                        }
                        else
                        {
                            throw new InvalidOperationException("Invalid or corrupted TTC file.");
                        }
                    }
                }
            }
            else
            {
                MemoryStream tmpStream = ImageStreamHelper.GetMemoryStreamInstance(sin);                
                try
                {
                    FontData ttfStream = new ByteArrayFontSource(tmpStream.ToArray());
                    if (ext == ".odttf")
                    {
                        string name;
                        if (GetTtfFontName(new FontReader(tmpStream), out name))
                        {
                            result = fdr.ReadFont(ttfStream, name);
                        }
                    }
                    else
                    {
                        result = fdr.ReadFont(ttfStream, string.Empty);                        
                    }
                }
                finally
                {
                    // A MemoryStream input is left open for its owner; any other input stream is
                    // disposed here.
                    if (!(sin is MemoryStream))
                    {
                        sin.Dispose();
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Reads the whole source from its current position into one buffer and XORs at most its
        /// first 32 bytes with GUID bytes taken in reverse. Byte 0 uses guidBytes[15], byte 15 uses
        /// guidBytes[0], and byte 16 uses guidBytes[15] again. In a 10-byte stream only those 10
        /// bytes change; everything past byte 31 is written unchanged.
        /// </summary>
        internal static void DecodeFontStream(Stream source, string fileName, Stream target)
        {
            byte[] buffer = new byte[source.Length];
            source.Read(buffer, 0, buffer.Length);

            // The "N" format gives 32 hex digits with no dashes, which the loop turns into 16
            // bytes in text order. If the part before the first dot is not a GUID, the Guid
            // constructor throws FormatException.
            string fileNamePart = new Guid(fileName.Split('.')[0]).ToString("N");
            byte[] guidBytes = new byte[16];
            for (int i = 0; i < guidBytes.Length; i++)
            {
                guidBytes[i] = Convert.ToByte(fileNamePart.Substring(i * 2, 2), 16);
            }

            int obfuscatedLength = Math.Min(32, buffer.Length);
            for (int i = 0; i < obfuscatedLength; i++)
            {
                int gb = guidBytes.Length - (i % guidBytes.Length) - 1;
                buffer[i] = (byte)(buffer[i] ^ guidBytes[gb]);
            }

            target.Write(buffer, 0, buffer.Length);
        }

        /// <summary>
        /// Reads the collection header from stream position 0 and follows only the first font's
        /// offset table, so any name returned belongs to the first face. False means the data is
        /// not a TTC, has an unknown version, or has no name table. A font count of zero or less
        /// throws.
        /// </summary>
        static bool GetTtfFontName(FontReader dr, out string name)
        {
            name = string.Empty;
            dr.GetStream().Position = 0;
            if (new string(dr.ReadChars(4)) != "ttcf")
            {
                return false;
            }
            int ver = dr.ReadInt32(); // versionid tag
            switch (ver)
            {
                case 0x00010000:
                case 0x00020000:
                    if (dr.ReadInt32() <= 0) // num fonts
                    {
                        throw new InvalidOperationException("Invalid or corrupted TTC file.");
                    }
                    uint ttfStreamPos = dr.ReadUInt32(); // offset - OffsetTable
                    dr.GetStream().Position = ttfStreamPos;

                    int versionId = dr.ReadInt32();
                    switch (versionId)
                    {
                        case 0x10000: // version
                        case 0x4F54544F: // 'OTTO'
                            ushort numTables = dr.ReadUInt16();
                            dr.ReadUInt16(); // read searchRange - Maximum power of 2 <= numTables*16.
                            dr.ReadUInt16(); // read entrySelector - log2( maximum power of 2 <= numTables)
                            dr.ReadUInt16(); // read rangeShift - numTables*16-searchRange.
                            // Each FileHeader reads one table record, which leaves the reader at
                            // the next record.
                            for (int i = 0; i < numTables; i++)
                            {
                                FileHeader ot = new FileHeader(dr);
                                if (ot.Signature == "name")
                                {
                                    int nameTablePos = ot.Offset;
                                    // The table start is passed on because the name strings'
                                    // offsets are relative to it.
                                    dr.GetStream().Position = nameTablePos;
                                    var nameTable = ReadNameTable(nameTablePos, dr);
                                    var names = nameTable.GetAllNames(NameId.FullName);
                                    // Only the first full-name entry is used.
                                    name = names[0];
                                    return true;
                                }
                            }
                            return false;
                        default:
                            return false;
                    }
                default:
                    return false;
            }
        }

        /// <summary>
        /// Parses a version 0 name table at the reader's position, with tag as the table's start.
        /// Each record is six ushorts, and records for which no Encoding is chosen are skipped.
        /// </summary>
        static NameTable2 ReadNameTable(int tag, FontReader dr)
        {
            if (dr.ReadUInt16() != 0) // version
            {
                throw new InvalidOperationException("Invalid or broken ttc file");
            }
            ushort count;
            int stringOffset;
            NameTable2 names;
            count = dr.ReadUInt16();
            stringOffset = dr.ReadUInt16();
           
            names = new NameTable2();

            for (int i = 0; i < count; i++)
            {
                ushort platformID = dr.ReadUInt16();
                ushort encodingID = dr.ReadUInt16();
                ushort languageID = dr.ReadUInt16();
                ushort nameID = dr.ReadUInt16();
                ushort length = dr.ReadUInt16();
                ushort offset = dr.ReadUInt16();

                Encoding encoding = null;
                // Platform 0 is read as UTF-16 big-endian. Platform 1 is read as code page 1252,
                // but only for the listed encoding IDs. Platform 3 is read as UTF-16 big-endian
                // only for encoding IDs 0, 1 and 10.
                switch (platformID)
                {
                    case 0:
                        encoding = Encoding.BigEndianUnicode;
                        break;
                    case 1:
                        if (encodingID == 0
                            || encodingID == 1
                            || encodingID == 2
                            || encodingID == 3
                            || encodingID == 25)
                        {
                            encoding = Encoding.GetEncoding(1252 /*ANSI encoding*/);
                        }
                        break;
                    case 3:
                        switch (encodingID)
                        {
                            case 1:
                            case 10:
                            case 0:
                                encoding = Encoding.BigEndianUnicode;
                                break;
                        }
                        break;
                }
                if (encoding != null)
                {
                    // The string lies elsewhere in the table, so the record position is saved and
                    // restored to continue with the next record.
                    int recordOffset = (int)dr.GetStream().Position;
                    // For a table at 1000 with stringOffset 200 and a record offset of 30, the
                    // string starts at 1230.
                    dr.GetStream().Position = (int)(tag + stringOffset + offset);
                    byte[] raw = dr.ReadBytes(length);
                    string value = encoding.GetString(raw);
                    names.SetName((NameId)nameID, (int)languageID, value);
                    dr.GetStream().Position = recordOffset;
                }
            }
            
            return names;
        }
    }
}
