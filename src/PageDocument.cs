/// <summary>
/// Represents one XPS fixed page, created in one of three ways: new and blank at 816 by 1056,
/// copied from an existing page, or loaded from a package part. The package constructor resolves
/// and opens the part stream, records the base directory and content type, and sets up tickets from
/// the part's relationships. It does not parse anything. LoadDocument later reads the XML and hands
/// the root element to the page, and it returns at once for pages already marked loaded. Width and
/// Height pass through to the page. A copy within the same context shares the page object and the
/// element registry.
/// </summary>
sealed class PageDocument : PageBase
{
 string path;
 string resolvedPath;
 System.IO.Stream stream;
 string baseDirectory;
 readonly DocumentContext2 context;
 readonly ElementRegistry registry;
 Aspose.Xps.XpsModel.XpsPage page;
 bool loaded;
 PageDocument ( DocumentContext2 context, ElementRegistry registry )
 {
  this.context = context;
  this.registry = registry;
 }
 internal PageDocument ( DocumentContext2 context ) : this(context, new ElementRegistry())
 {
  page = new Aspose.Xps.XpsModel.XpsPage(this, this.context, 816f, 1056f, StringTable.Lookup(-823317446));
  loaded = true;
 }
 internal PageDocument ( DocumentContext2 context, Aspose.Xps.XpsModel.XpsPage source )
 {
  this.context = context;
  // If the source belongs to this context the page object itself is reused; otherwise the page is
  // copied into this context.
  if (this.context == source.Context)
  {
   page = source;
  }
  else
  {
   page = new Aspose.Xps.XpsModel.XpsPage(this, this.context, source);
  }
  // In the same context the source's registry is shared, so elements registered through either
  // document reach both.
  if (this.context != source.Context)
  {
   registry = new ElementRegistry();
  }
  else
  {
   registry = source.GetData().registry;
  }
  loaded = true;
 }
 internal PageDocument ( string path, PackageSource package, string documentPath, DocumentContext2 context ) : this(context, new ElementRegistry())
 {
  this.path = path;
  resolvedPath = DashArrayFormatter.Normalize(this.path);
  string text = System.IO.Path.GetDirectoryName(documentPath).Replace('\\', '/');
  stream = package.GetStream(resolvedPath, null);
  // If the normalized path yields an empty stream, the path is retried relative to the document
  // part's directory, with backslashes turned into slashes.
  if (stream.Length == 0L)
  {
   resolvedPath = text + '/' + resolvedPath;
   stream = package.GetStream(resolvedPath, null);
  }
  if (stream == null || stream.Length == 0L)
  {
   throw new System.ArgumentException(string.Format(StringTable.Lookup(-823203853), resolvedPath));
  }
  // The base directory is everything before the last backslash, or failing that the last slash:
  // "Pages/1.fpage" gives "Pages", and a bare "1.fpage" gives an empty string.
  int num = resolvedPath.LastIndexOf('\\');
  if (num == -1)
  {
   num = resolvedPath.LastIndexOf('/');
  }
  if (num != -1)
  {
   baseDirectory = resolvedPath.Substring(0, num);
  }
  else
  {
   baseDirectory = string.Empty;
  }
  this.context.Register(package.ContentTypes()[resolvedPath]);
  page = new Aspose.Xps.XpsModel.XpsPage(this, this.context);
  InitializeTicket(package, package.GetRelationships(resolvedPath), this.context);
 }
 internal void LoadDocument ( bool skipContent )
 {
  if (loaded)
  {
   return;
  }
  System.Xml.XmlDocument xmlDocument = new System.Xml.XmlDocument();
  DashArrayFormatter.Normalize(xmlDocument);
  // A null XmlResolver keeps loading from fetching any external resources referenced by the XML.
  xmlDocument.XmlResolver = null;
  xmlDocument.Load(stream);
  // With skipContent the page is still marked loaded though nothing was parsed, so a later call
  // will not parse it either.
  if (!skipContent)
  {
   page.Parse(xmlDocument.DocumentElement);
  }
  loaded = true;
 }
 internal string BaseDirectory ( )
 {
  return baseDirectory;
 }
 internal string Path ( )
 {
  return path;
 }
 internal void Path ( string value )
 {
  path = value;
 }
 internal string ResolvedPath ( )
 {
  return resolvedPath;
 }
 internal Aspose.Xps.XpsModel.XpsPage Page ( )
 {
  return page;
 }
 internal void Render ( XpsModelVisitor visitor )
 {
  visitor.VisitEnter(this);
  page.Accept(visitor);
  visitor.VisitExit(this);
 }
 internal override Aspose.Xps.XpsMetadata.PrintTicket CreateTicket ( string name, System.IO.Stream data )
 {
  return new Aspose.Xps.XpsMetadata.PagePrintTicket(name, data);
 }
 internal override string BuildTicketName ( DocumentContext2 documentContext, Aspose.Xps.XpsMetadata.PrintTicket ticket )
 {
  // The document entry's key is joined into the format text itself, while the page entry's key
  // fills the format argument.
  return string.Format(StringTable.Lookup(-823203949) + documentContext.DocumentEntry().Key + StringTable.Lookup(-823203907), documentContext.PageEntry().Key);
 }
 internal override string GetPageKey ( DocumentContext2 documentContext )
 {
  // Pages of equal width and height format to the same key, which SavePageKey registers against
  // the ticket name.
  return documentContext.ResolveName(string.Format(StringTable.Lookup(-823316997), Width(), Height()));
 }
 internal override string SavePageKey ( DocumentContext2 documentContext )
 {
  string text = BuildTicketName(documentContext, null);
  documentContext.Register(string.Format(StringTable.Lookup(-823316997), Width(), Height()), text);
  return text;
 }
 internal override Aspose.Xps.XpsMetadata.PrintTicket CreatePageTicket ( DocumentContext2 documentContext, TicketOptions options )
 {
  Aspose.Xps.XpsMetadata.PrintTicket printTicket = InitializeTicket(new Aspose.Xps.XpsMetadata.PagePrintTicket(new Aspose.Xps.XpsMetadata.IPrintTicketItem[0]), new System.Drawing.SizeF(Width(), Height()));
  // An AutoSelect input-bin item is added only when the page's ticket items lack an entry under
  // the looked-up key.
  if (!ticketItems.ContainsKey(StringTable.Lookup(-823215413)))
  {
   printTicket.Add(new Aspose.Xps.XpsMetadata.IPrintTicketItem[]
   {
    Aspose.Xps.XpsMetadata.PageFeature.PageInputBin.AutoSelect
   });
  }
  return printTicket;
 }
 internal void RegisterElement ( Aspose.Xps.XpsModel.XpsElement element, bool recursive )
 {
  registry.Register(element, recursive);
 }
 internal void RegisterElementScoped ( Aspose.Xps.XpsModel.XpsElement element, ElementOptions options, bool recursive )
 {
  registry.Register(element, options, recursive);
 }
 internal ElementRegistry ElementRegistry ( )
 {
  return registry;
 }
 internal PageDocument CloneForDocument ( DocumentContext2 documentContext )
 {
  PageDocument clone = new PageDocument(documentContext, page);
  if (documentContext != context)
  {
   // A page copied into a different context is also rebound; a clone in the same context keeps the
   // shared page as it is.
   clone.Page().Rebind(true);
  }
  return clone;
 }
 internal float Height ( )
 {
  // Without a page the size reads as 0, and the setters do nothing.
  if (page != null)
  {
   return page.Height;
  }
  return 0f;
 }
 internal void Height ( float value )
 {
  if (page != null)
  {
   page.Height = value;
  }
 }
 internal float Width ( )
 {
  if (page != null)
  {
   return page.Width;
  }
  return 0f;
 }
 internal void Width ( float value )
 {
  if (page != null)
  {
   page.Width = value;
  }
 }
}
