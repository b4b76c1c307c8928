/*
 * Holds a package in memory as parts, each with a content type and its own relationships, plus the
 * relationships of the package itself, and loads it from or saves it to a zip archive. The reading
 * constructor copies every zip entry into a memory stream. It then takes each part's content type
 * from an Override in [Content_Types].xml, falling back to the Default for the part's extension.
 * Last, it attaches each relationships entry either to the part that entry names or to the
 * package. Lookups by name go through FindPart, which resolves relative names against a base
 * part's folder. Save writes the content types first, then part data, then relationships.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Xml;

/// <summary>
/// A package held in memory: its parts with their content types and relationships, and the
/// package's own relationships, read from and written to a zip archive in the Open Packaging
/// Conventions layout. Content types and relationship types are kept as given, unchecked.
/// </summary>
internal sealed class PackageSource
{
    /// <summary>
    /// The entry sits at the archive root; once read, it is compared in part-name form, with a
    /// leading slash.
    /// </summary>
    private const string ContentTypesEntry = "[Content_Types].xml";
    private const string ContentTypesNamespace = "http://schemas.openxmlformats.org/package/2006/content-types";
    private const string RelationshipsNamespace = "http://schemas.openxmlformats.org/package/2006/relationships";
    /// <summary>
    /// Together with the extension below, this gives "_rels/.rels" for the package's relationships
    /// and "folder/_rels/name.rels" for a part's.
    /// </summary>
    private const string RelationshipsFolder = "_rels/";
    private const string RelationshipsExtension = ".rels";
    private const string RelationshipsContentType = "application/vnd.openxmlformats-package.relationships+xml";
    private const string ExternalMode = "External";

    private readonly PackageParts parts = new PackageParts();
    /// <summary>
    /// Relationships of the package as a whole; each part keeps its own set inside its
    /// TicketOptions.
    /// </summary>
    private readonly PartRelationships relationships = new PartRelationships();
    private readonly DynamicPackaging packaging = new DynamicPackaging();

    /// <summary>
    /// An empty package.
    /// </summary>
    internal PackageSource()
    {
    }

    /// <summary>
    /// Reads every part of the zip archive into a memory stream of its own, then the content
    /// types and the relationships.
    /// </summary>
    internal PackageSource(Stream stream)
    {
        // Maps part names to their copied data without regard to case, while order keeps the
        // sequence in which the archive listed the entries.
        Dictionary<string, MemoryStream> entries = new Dictionary<string, MemoryStream>(StringComparer.OrdinalIgnoreCase);
        List<string> order = new List<string>();
        // The archive is opened with leaveOpen set to true, so the caller's stream stays open
        // after the archive is disposed.
        using (ZipArchive archive = new ZipArchive(stream, ZipArchiveMode.Read, true))
        {
            foreach (ZipArchiveEntry entry in archive.Entries)
            {
                // Folder entries have no name after their last slash.
                if (entry.Name.Length == 0)
                {
                    continue;
                }
                // Each entry is copied out while the archive is still open, because entry streams
                // cannot be read once the archive is disposed.
                MemoryStream content = new MemoryStream();
                using (Stream source = entry.Open())
                {
                    source.CopyTo(content);
                }
                // The stream is rewound after copying so that later readers start at the first
                // byte.
                content.Position = 0;
                // ToPartName adds a leading slash when the name lacks one; for example,
                // "Documents/1/FixedDoc.fdoc" is keyed as "/Documents/1/FixedDoc.fdoc".
                string name = ToPartName(entry.FullName);
                entries[name] = content;
                order.Add(name);
            }
        }

        // Defaults are keyed by extension without regard to case. Overrides use the part-name
        // comparer, so "/Pages/1.fpage" and "pages/1.fpage" find the same entry.
        Dictionary<string, string> defaults = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        Dictionary<string, string> overrides = new Dictionary<string, string>(PackageParts.NameComparer);
        MemoryStream types;
        // A package with no content types entry still loads; every part then gets a null content
        // type.
        if (entries.TryGetValue(ToPartName(ContentTypesEntry), out types))
        {
            XmlDocument document = LoadXml(types);
            foreach (XmlNode node in document.DocumentElement.ChildNodes)
            {
                XmlElement element = node as XmlElement;
                if (element == null)
                {
                    continue;
                }
                // An element with an Extension attribute counts as a Default, one with PartName as
                // an Override, and any other element is skipped. A later element for the same key
                // overwrites an earlier one.
                if (element.HasAttribute("Extension"))
                {
                    defaults[element.GetAttribute("Extension")] = element.GetAttribute("ContentType");
                }
                else if (element.HasAttribute("PartName"))
                {
                    overrides[DashArrayFormatter.Normalize(element.GetAttribute("PartName"))] = element.GetAttribute("ContentType");
                }
            }
        }

        foreach (string name in order)
        {
            // Neither the content types entry nor any relationships entry becomes a part.
            if (name.Equals(ToPartName(ContentTypesEntry), StringComparison.OrdinalIgnoreCase) || IsRelationshipsPart(name))
            {
                continue;
            }
            string contentType;
            // An override always wins over a default. Without an override, "/Pages/1.fpage" looks
            // up "fpage", because GetExtension returns ".fpage" and the dot is trimmed off.
            if (!overrides.TryGetValue(name, out contentType))
            {
                string extension = Path.GetExtension(name).TrimStart('.');
                defaults.TryGetValue(extension, out contentType);
            }
            parts.AddOrReplace(new TicketOptions(name, contentType, entries[name]));
        }

        // This second pass runs only after every part has been added, so a relationships entry
        // finds its part whatever the order of entries in the archive.
        foreach (string name in order)
        {
            if (!IsRelationshipsPart(name))
            {
                continue;
            }
            string source = SourceOfRelationships(name);
            PartRelationships target;
            // "/_rels/.rels" maps to "/", meaning the relationships belong to the package itself.
            if (source == "/")
            {
                target = relationships;
            }
            else
            {
                TicketOptions part = parts.Find(source);
                if (part == null)
                {
                    // Relationships whose source part is not in the package are dropped.
                    continue;
                }
                target = part.GetRelationships();
            }
            ReadRelationships(LoadXml(entries[name]), target);
        }
    }

    /// <summary>
    /// The protection runtime's storage for this package (a stand-in: stubs/DynamicPackaging.cs).
    /// </summary>
    internal DynamicPackaging GetPackaging()
    {
        return packaging;
    }

    /// <summary>
    /// The parts of the package.
    /// </summary>
    internal PackageParts GetParts()
    {
        return parts;
    }

    /// <summary>
    /// The relationships of the package itself.
    /// </summary>
    internal PartRelationships GetPackageRelationships()
    {
        return relationships;
    }

    /// <summary>
    /// The stream of the named part, rewound; an empty stream when the package has no such part.
    /// A relative name is taken from the directory of the base part, when one is given.
    /// </summary>
    internal Stream GetStream(string name, string basePart)
    {
        // A missing part yields a new empty stream, never null, so callers can test Length
        // instead; PageBase.InitializeTicket relies on this.
        TicketOptions part = FindPart(name, basePart);
        if (part == null)
        {
            return new MemoryStream();
        }
        Stream stream = part.GetStream();
        // The position is reset to 0 because a previous reader may have left the stream part way
        // through.
        stream.Position = 0;
        return stream;
    }

    /// <summary>
    /// The named part, or null.
    /// </summary>
    internal TicketOptions GetPackagePart(string name)
    {
        return FindPart(name, null);
    }

    /// <summary>
    /// The relationships of the named part; an empty set when there is no such part.
    /// </summary>
    internal PartRelationships GetRelationships(string name)
    {
        TicketOptions part = FindPart(name, null);
        return part == null ? new PartRelationships() : part.GetRelationships();
    }

    /// <summary>
    /// The content type of every part, by part name.
    /// </summary>
    internal IDictionary<string, string> ContentTypes()
    {
        // Keys use the part-name comparer, so lookups ignore case and a leading slash.
        Dictionary<string, string> types = new Dictionary<string, string>(PackageParts.NameComparer);
        foreach (TicketOptions part in parts)
        {
            types[part.GetName()] = part.GetContentType();
        }
        return types;
    }

    /// <summary>
    /// Writes the package as a zip archive: the content types, every part, and the relationships
    /// of the package and of each part that has any.
    /// </summary>
    internal void Save(Stream stream)
    {
        // leaveOpen is true, so the caller's stream stays usable after the archive is finished.
        using (ZipArchive archive = new ZipArchive(stream, ZipArchiveMode.Create, true))
        {
            XmlDocument types = new XmlDocument();
            XmlElement root = types.CreateElement("Types", ContentTypesNamespace);
            types.AppendChild(root);
            // One Default covers every "rels" entry, so relationship entries need no Override;
            // every part gets its own Override, and a null content type is written as an empty
            // attribute.
            XmlElement rels = types.CreateElement("Default", ContentTypesNamespace);
            rels.SetAttribute("Extension", RelationshipsExtension.TrimStart('.'));
            rels.SetAttribute("ContentType", RelationshipsContentType);
            root.AppendChild(rels);
            foreach (TicketOptions part in parts)
            {
                XmlElement item = types.CreateElement("Override", ContentTypesNamespace);
                item.SetAttribute("PartName", ToPartName(part.GetName()));
                item.SetAttribute("ContentType", part.GetContentType() ?? string.Empty);
                root.AppendChild(item);
            }
            WriteEntry(archive, ContentTypesEntry, types);

            foreach (TicketOptions part in parts)
            {
                // Zip entry names carry no leading slash, while part names do.
                ZipArchiveEntry entry = archive.CreateEntry(part.GetName().TrimStart('/'));
                using (Stream target = entry.Open())
                {
                    Stream source = part.GetStream();
                    // The source position is saved and restored, so saving does not move a
                    // caller's read position in the part stream.
                    long position = source.Position;
                    source.Position = 0;
                    source.CopyTo(target);
                    source.Position = position;
                }
            }

            // The package relationships entry is written only when the package has relationships;
            // parts with none are skipped below in the same way.
            if (relationships.Count > 0)
            {
                WriteEntry(archive, RelationshipsFolder + RelationshipsExtension, WriteRelationships(relationships));
            }
            foreach (TicketOptions part in parts)
            {
                if (part.GetRelationships().Count == 0)
                {
                    continue;
                }
                string name = part.GetName().TrimStart('/');
                int slash = name.LastIndexOf('/');
                // For "/Documents/1/FixedDoc.fdoc", the last slash is at index 11 of the trimmed
                // name, which gives "Documents/1/_rels/FixedDoc.fdoc.rels". A root part "a.xml"
                // has slash -1 and gives "_rels/a.xml.rels".
                string entryName = name.Substring(0, slash + 1) + RelationshipsFolder + name.Substring(slash + 1) + RelationshipsExtension;
                WriteEntry(archive, entryName, WriteRelationships(part.GetRelationships()));
            }
        }
    }

    private TicketOptions FindPart(string name, string basePart)
    {
        // A null or empty name finds no part.
        if (string.IsNullOrEmpty(name))
        {
            return null;
        }
        string normalized = DashArrayFormatter.Normalize(name);
        // A name that does not start with "/" is taken as relative: the base's text up to and
        // including its last slash is put in front. For example, the base
        // "/Documents/1/FixedDoc.fdoc" prefixes "/Documents/1/" to "Pages/1.fpage". A name that
        // starts with "/" ignores the base.
        if (!normalized.StartsWith("/", StringComparison.Ordinal) && basePart != null)
        {
            string folder = DashArrayFormatter.Normalize(basePart);
            normalized = folder.Substring(0, folder.LastIndexOf('/') + 1) + normalized;
        }
        return parts.Find(ToPartName(normalized));
    }

    private static string ToPartName(string name)
    {
        string normalized = DashArrayFormatter.Normalize(name);
        return normalized.StartsWith("/", StringComparison.Ordinal) ? normalized : "/" + normalized;
    }

    private static bool IsRelationshipsPart(string name)
    {
        // Both tests must hold: the name ends in ".rels" and contains a "/_rels/" segment. Names
        // are tested in part form, so the root entry "_rels/.rels" arrives as "/_rels/.rels" and
        // matches.
        return name.EndsWith(RelationshipsExtension, StringComparison.OrdinalIgnoreCase)
            && name.IndexOf("/" + RelationshipsFolder, StringComparison.OrdinalIgnoreCase) >= 0;
    }

    /// <summary>
    /// "/a/_rels/b.xml.rels" holds the relationships of "/a/b.xml"; "/_rels/.rels" those of the
    /// package, given as "/".
    /// </summary>
    private static string SourceOfRelationships(string name)
    {
        // Tracing "/a/_rels/b.xml.rels": folder is 2, directory is "/a/", file is "b.xml.rels",
        // and removing ".rels" gives "/a/b.xml". For "/_rels/.rels", folder is 0, directory is
        // "/", and the file name shrinks to nothing, giving "/".
        int folder = name.LastIndexOf("/" + RelationshipsFolder, StringComparison.OrdinalIgnoreCase);
        string directory = name.Substring(0, folder + 1);
        string file = name.Substring(folder + 1 + RelationshipsFolder.Length);
        return directory + file.Substring(0, file.Length - RelationshipsExtension.Length);
    }

    private static void ReadRelationships(XmlDocument document, PartRelationships target)
    {
        foreach (XmlNode node in document.DocumentElement.ChildNodes)
        {
            XmlElement element = node as XmlElement;
            if (element == null)
            {
                continue;
            }
            // The TargetMode value must equal "External" exactly, case included, for the target to
            // be external; any other value makes it internal. Id attributes are not read.
            target.Add(element.GetAttribute("Type"), element.GetAttribute("Target"), element.GetAttribute("TargetMode") == ExternalMode);
        }
    }

    private static XmlDocument WriteRelationships(PartRelationships source)
    {
        XmlDocument document = new XmlDocument();
        XmlElement root = document.CreateElement("Relationships", RelationshipsNamespace);
        document.AppendChild(root);
        // Ids are renumbered R1, R2 and so on, in enumeration order, within each relationship set,
        // so ids read from an archive are not kept.
        int index = 0;
        foreach (PartRelationship relationship in source)
        {
            XmlElement element = document.CreateElement("Relationship", RelationshipsNamespace);
            element.SetAttribute("Id", "R" + (++index).ToString(CultureInfo.InvariantCulture));
            element.SetAttribute("Type", relationship.GetRelationshipType());
            element.SetAttribute("Target", relationship.GetTarget());
            if (relationship.IsExternal())
            {
                element.SetAttribute("TargetMode", ExternalMode);
            }
            root.AppendChild(element);
        }
        return document;
    }

    private static XmlDocument LoadXml(Stream stream)
    {
        XmlDocument document = new XmlDocument();
        DashArrayFormatter.Normalize(document);
        // The stream is rewound before loading so the whole document is parsed, and again after
        // loading so the same stream can later be served or saved from its start.
        stream.Position = 0;
        document.Load(stream);
        stream.Position = 0;
        return document;
    }

    private static void WriteEntry(ZipArchive archive, string name, XmlDocument document)
    {
        // Each call adds a new archive entry under the given name and writes the XML document into
        // it.
        ZipArchiveEntry entry = archive.CreateEntry(name);
        using (Stream target = entry.Open())
        {
            document.Save(target);
        }
    }
}
