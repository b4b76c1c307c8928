using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

using Aspose.Xps.XpsMetadata;
using Aspose.Xps.XpsModel;

namespace Aspose.Xps
{
    public class XpsDocument
    {
        private FixedDocumentSequence documentSequence;
        private PackageSource packageSource;
        private DocumentContext2 context;

        public XpsDocument()
        {
            Initialize();
            context.SetCurrentDocument(new KeyValuePair<int, DocumentEntry>(1, this.documentSequence.GetPages()[0]));
            AddPage(816f, 1056f);
        }

        public XpsDocument(String path)
            : this(path, new XpsLoadOptions())
        {
        }

        public XpsDocument(String path, LoadOptions options)
        {
            using (FileStream fileStream = new FileStream(path, FileMode.Open))
                Load(fileStream, options);
        }

        public XpsDocument(Stream stream, LoadOptions options)
        {
            Load(stream, options);
        }

        private void Load(Stream stream, LoadOptions options)
        {
            using (Stream stream2 = new MemoryStream())
            {
                switch (options.GetFormat())
                {
                    case ExportFormat.Xps:
                        {
                            DashArrayFormatter.CopyToStreamAndReset(stream, stream2);
                            break;
                        }
                    case ExportFormat.Aps:
                        {
                            StateContainer container = new DocumentSerializer().Read(stream) as StateContainer;
                            if (container == null)
                                throw new ArgumentException("Incorrect data format");
                            ApsComposer composer = new ApsComposer(new DocumentInfo(), new AppearanceOptions());

                            for (int i = 0; i < container.GetChildCount(); i++)
                            {
                                BoxSize item = container[i] as BoxSize;
                                if (item == null)
                                    throw new ArgumentException(String.Format("Incorrect data format. Document number {0}", i + 1));
                                composer.AddPrefix(item);
                            }

                            composer.AddPrefix();
                            composer.GetStream().Save(stream2);

                            break;
                        }
                    default:
                        throw new ArgumentException("Incorrect DocumentType");
                }

                stream2.Seek(0, SeekOrigin.Begin);

                Initialize(stream2);

                context.SetCurrentDocument(new KeyValuePair<int, DocumentEntry>(1, this.documentSequence.GetPages()[0]));
                context.SetCurrentPage(new KeyValuePair<int, PageDocument>(1, this.context.GetCurrentDocument().Value.GetPages()[0]));

                RefreshCurrentDocument();
            }
        }

        private void Initialize()
        {
            packageSource = new PackageSource();
            context = new DocumentContext2(packageSource);
            documentSequence = new FixedDocumentSequence(context);
        }

        private void Initialize(Stream stream)
        {
            packageSource = new PackageSource(stream);
            context = new DocumentContext2(packageSource);
            documentSequence = new FixedDocumentSequence(packageSource, context);
        }

        internal void StoreDynamicState(ValueHolder state)
        {
            FontResources.GetSharedCache().TriggerDynamicMethod(FontResources.GetResourceStream(), "", new object[] { this, state });
        }

        internal ValueHolder LoadDynamicState()
        {
            return (ValueHolder)FontResources.GetSharedCache().InvokeDynamicMethod(FontResources.GetResourceStream(), "", new object[] { this });
        }

        private DocumentEntry RefreshCurrentDocument()
        {
            RefreshCurrentPage();
            return context.GetCurrentDocument().Value;
        }

        private XpsPage RefreshCurrentPage()
        {
            context.GetCurrentPage().Value.LoadDocument(false);
            return context.GetCurrentPage().Value.Page();
        }

        /// <summary>
        /// Number of document which becomes the active one.
        /// </summary>
        public void SelectActiveDocument(int documentNumber)
        {
            if (documentNumber < 1 || documentNumber > this.documentSequence.GetPages().Count)
                throw new ArgumentException(String.Format("Wrong document number {0}", documentNumber));
            context.SetActiveIndex(documentNumber);

            if (context.GetCurrentDocument().Key == documentNumber &&
                (context.GetCurrentPage().Key == 1))
                return;

            context.SetCurrentDocument(new KeyValuePair<int, DocumentEntry>(documentNumber,
                this.documentSequence.GetPages()[documentNumber - 1]));

            context.SetCurrentPage(new KeyValuePair<int, PageDocument>(1, this.context.GetCurrentDocument().Value.GetPages()[0]));

            RefreshCurrentPage();
        }

        /// <summary>
        /// Number of page which becomes the active one in the active document.
        /// </summary>
        public XpsPage SelectActivePage(int pageNumber)
        {
            if (pageNumber < 1 || pageNumber > context.GetCurrentDocument().Value.GetPages().Count)
                throw new ArgumentException(String.Format("Wrong page number {0}", pageNumber));

            context.SetActiveIndex(pageNumber);

            if (context.GetCurrentPage().Key == pageNumber)
                return context.GetCurrentPage().Value.Page();

            context.SetCurrentPage(new KeyValuePair<int, PageDocument>(pageNumber,
                this.context.GetCurrentDocument().Value.GetPages()[pageNumber - 1]));

            return RefreshCurrentPage();
        }

        internal DocumentEntry GetCurrentDocument()
        {
            return this.context.GetCurrentDocument().Value;
        }

        /// <summary>
        /// Active document number.
        /// </summary>
        public int ActiveDocument
        {
            get
            { return context.GetCurrentDocument().Key; }
        }

        /// <summary>
        /// Active page number in the active document.
        /// </summary>
        public int ActivePage
        {
            get
            { return context.GetCurrentPage().Key; }
        }

        /// <summary>
        /// Return the current page
        /// </summary>
        public XpsPage Page
        {
            get
            {
                return context.GetCurrentPage().Value.Page();
            }
        }

        private bool TryMoveFile(string sourceFileName, string destFileName)
        {
            try
            {
                if (!File.Exists(sourceFileName))
                    return false;

                if (File.Exists(destFileName))
                    File.Delete(destFileName);
                File.Move(sourceFileName, destFileName);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private void MoveFile(string sourceFileName, string destFileName)
        {
            if (File.Exists(destFileName))
                File.Delete(destFileName);
            File.Move(sourceFileName, destFileName);
        }

        private BoxSize[] RenderPages(string path, SaveOptions options)
        {
            if (!context.IsDocInfoInited())
                InitDocRenderingInfo();

            XpsSaveOptions2 renderOptions = new XpsSaveOptions2();
            renderOptions.SetPageIndexes(options is ImageSaveOptions ? ((ImageSaveOptions)options).PageNumbers : null);
            renderOptions.SetCompression(options.GetFormat() == ExportFormat.Pdf ? SaveFlag.Pdf : SaveFlag.None);
            PageRenderer rend = new PageRenderer(this, renderOptions);
            rend.ExecuteProcess();

            int allpages = 0;
            List<List<BoxSize>> pagesAll = rend.GetPages();
            foreach (List<BoxSize> pages in pagesAll)
                allpages += pages.Count;

            int i = 0;
            BoxSize[] pagesArray = new BoxSize[allpages];

            foreach (List<BoxSize> pages in pagesAll)
                foreach (BoxSize page in pages)
                {
                    pagesArray[i] = page;
                    i++;
                }

            return pagesArray;
        }

        /// <summary>
        /// Saves the file into the target directory in Xps file format
        /// </summary>
        public void Save(string path)
        {
            string tempFilename = System.IO.Path.GetDirectoryName(path) + "\\" + System.IO.Path.GetFileNameWithoutExtension(path) + "_temp" + System.IO.Path.GetExtension(path);
            bool isFileRenamed = TryMoveFile(path, tempFilename);
            try
            {
                using (Stream stream = File.Open(path, FileMode.Create))
                    Save(stream, new XpsSaveOptions());
            }
            catch (Exception e)
            {
                if (isFileRenamed)
                    MoveFile(tempFilename, path);
                Console.Error.WriteLine(e.StackTrace);
                throw e;
            }
            File.Delete(tempFilename);
        }

        /// <summary>
        /// Saves the file into the target directory in any file format described by save options
        /// </summary>
        public void Save(string path, SaveOptions options)
        {
            switch (options.GetFormat())
            {
                case ExportFormat.Xps:
                    Save(path);
                    break;
                case ExportFormat.Png:
                case ExportFormat.Jpeg:
                case ExportFormat.Bmp:
                case ExportFormat.Tiff:
                case ExportFormat.Pdf:
                    BoxSize[] pagesArray = RenderPages(path, options);
                    if (options.GetFormat() == ExportFormat.Pdf)
                        PdfWriter.Write(pagesArray, path, (PdfSaveOptions)options);
                    else
                        ImageWriter.SaveImageFromDump(pagesArray, System.IO.Path.GetDirectoryName(path),
                                                  System.IO.Path.GetFileNameWithoutExtension(path), System.IO.Path.GetExtension(path),
                                                  (ImageSaveOptions)options);
                    break;
                default:
                    using (Stream stream = File.Open(path, FileMode.Create))
                        Save(stream, options);
                    break;
            }
        }

        public void Save(Stream stream, SaveOptions options)
        {
            SaveToStream(stream, options);
        }

        private void SaveToStream(Stream stream, SaveOptions options)
        {
            if (!context.IsDocInfoInited())
                InitDocRenderingInfo();

            switch (options.GetFormat())
            {
                case ExportFormat.Xps:
                    var writer = new XpsSaveWriter(this, options);
                    writer.ExecuteProcess();
                    writer.GetResources().Save(stream);
                    break;
                case ExportFormat.Png:
                case ExportFormat.Jpeg:
                case ExportFormat.Bmp:
                case ExportFormat.Tiff:
                    throw new ArgumentException(
                        "To save XpsDocument for image formats use Save(string path, SaveOptions options) where path is image file name");
                case ExportFormat.Pdf:
                    BoxSize[] pagesArray = RenderPages(null, options);
                    PdfWriter.Write(pagesArray, stream, (PdfSaveOptions)options);
                    break;
                default:
                    throw new ArgumentException("Incorrect DocumentType");
            }
        }

        internal void SavePackage(PackageSource package)
        {
            package.GetPackaging().CreateDirectory("Dynamic", "Dynamic", false);
            documentSequence.Save(context, package);
        }

        private void AddWatermark()
        {
            XpsGlyphs glyphs = CreateGlyphs("Arial", 16,
                FontStyle.Bold, 10, 20,
                 Utilities.GetXpsDevelopersString(this));

            glyphs.Fill = CreateSolidColorBrush(Color.FromArgb(255, 0, 102));
            Page.AddElement(glyphs);
        }

        private void AddWatermarks()
        {
            int pageCount = 1;
            for (int d = 0; d < this.documentSequence.GetPages().Count; ++d)
            {
                SelectActiveDocument(d + 1);
                for (int p = 0; p < context.GetCurrentDocument().Value.GetPages().Count; ++p)
                {
                    SelectActivePage(p + 1);

                    AddWatermark();
                    pageCount++;
                    if (pageCount > 4) break;
                }
            }
        }

        private void InitDocRenderingInfo()
        {
            context.BeginDocInfoInit();
            try
            {
                AddWatermarks();
            }
            finally
            {
                context.EndDocInfoInit();
            }
        }

        internal DocumentContext2 GetContext()
        {
            return this.context;
        }

        /// <summary>
        /// Number of documents in XPS package.
        /// </summary>
        public int DocumentCount
        {
            get
            {
                return this.documentSequence.GetPages().Count;
            }
        }

        /// <summary>
        /// Number of pages in package.
        /// </summary>
        public int TotalPageCount
        {
            get
            {
                return this.documentSequence.CountItems();
            }
        }

        /// <summary>
        /// Number of pages in the active document.
        /// </summary>
        public int PageCount
        {
            get
            {
                return this.context.GetCurrentDocument().Value.GetPages().Count;
            }
        }

        internal int GetRenderPageCount()
        {
            if (!context.IsDocInfoInited())
                return Math.Min(this.documentSequence.CountItems(), 4);
            return this.documentSequence.CountItems();
        }

        /// <summary>
        /// Represent a layout of the pages in the Xps package.
        /// Return print ticket with pages set.
        /// </summary>
        public JobPrintTicket JobPrintTicket
        {
            get
            {
                PrintTicket pt = context.GetPrintTicket(documentSequence);
                if (pt == null) return null;
                if (pt is JobPrintTicket) return (JobPrintTicket)pt;

                pt = new JobPrintTicket(pt);
                JobPrintTicket = (JobPrintTicket)pt;
                return (JobPrintTicket)pt;
            }
            set
            {
                context.SetPrintTicket(documentSequence, value);
                documentSequence.SavePrintTicket(value);
            }
        }

        /// <summary>
        /// Represent a layout of the pages in the XpsDocument.
        /// Return print ticket with pages set.
        /// </summary>
        public DocumentPrintTicket GetDocumentPrintTicket(int documentIndex)
        {
            PrintTicket pt = context.GetPrintTicket(documentSequence.GetPages()[documentIndex - 1]);
            if (pt == null) return null;
            if (pt is DocumentPrintTicket) return (DocumentPrintTicket)pt;

            pt = new DocumentPrintTicket(pt);
            SetDocumentPrintTicket(documentIndex, (DocumentPrintTicket)pt);
            return (DocumentPrintTicket)pt;
        }

        /// <summary>
        /// Represent a layout of the pages in the XpsDocument.
        /// Return print ticket with pages set.
        /// </summary>
        public void SetDocumentPrintTicket(int documentIndex, DocumentPrintTicket printTicket)
        {
            context.SetPrintTicket(documentSequence.GetPages()[documentIndex - 1], printTicket);
            documentSequence.GetPages()[documentIndex - 1].SavePrintTicket(printTicket);
        }

        /// <summary>
        /// Represent a layout of the pages in the Xps package.
        /// Return print ticket with pages set.
        /// </summary>
        public PagePrintTicket GetPagePrintTicket(int documentIndex, int pageIndex)
        {
            PrintTicket pt = context.GetPrintTicket(documentSequence.GetPages()[documentIndex - 1].GetPages()[pageIndex - 1]);
            if (pt == null) return null;
            if (pt is PagePrintTicket) return (PagePrintTicket)pt;

            pt = new PagePrintTicket(pt);
            SetPagePrintTicket(documentIndex, pageIndex, (PagePrintTicket)pt);
            return (PagePrintTicket)pt;
        }

        /// <summary>
        /// Represent a layout of the pages in the Xps package.
        /// Return print ticket with pages set.
        /// </summary>
        public void SetPagePrintTicket(int documentIndex, int pageIndex, PagePrintTicket printTicket)
        {
            context.SetPrintTicket(documentSequence.GetPages()[documentIndex - 1].GetPages()[pageIndex - 1], printTicket);
            documentSequence.GetPages()[documentIndex - 1].GetPages()[pageIndex - 1].SavePrintTicket(printTicket);
        }

        private XpsElement AddElement(XpsElement baseElement)
        {
            return context.GetCurrentPage().Value.Page().AddElement(baseElement);
        }

        /// <summary>
        /// Adds canvas to active page
        /// </summary>
        /// <param name="canvas">Canvas to add</param>
        /// <returns>The added canvas</returns>
        public XpsCanvas Add(XpsCanvas canvas)
        {
            return (XpsCanvas)AddElement(canvas);
        }

        /// <summary>
        /// Adds path to active page
        /// </summary>
        /// <param name="path">Path to add</param>
        /// <returns>The added path</returns>
        public XpsPath Add(XpsPath path)
        {
            return (XpsPath)AddElement(path);
        }

        /// <summary>
        /// Adds glyphs to active page
        /// </summary>
        /// <param name="glyphs">Glyphs to add</param>
        /// <returns>The added glyphs</returns>
        public XpsGlyphs Add(XpsGlyphs glyphs)
        {
            return (XpsGlyphs)AddElement(glyphs);
        }

        private XpsElement InsertElement(int index, XpsElement baseElement)
        {
            return context.GetCurrentPage().Value.Page().AddElement(index, baseElement);
        }

        /// <summary>
        /// Inserts canvas to active page
        /// </summary>
        /// <param name="index">0-based index of element in the children collection before which to insert the canvas</param>
        /// <param name="canvas">Canvas to insert</param>
        /// <returns>The inserted canvas</returns>
        public XpsCanvas Insert(int index, XpsCanvas canvas)
        {
            return (XpsCanvas)InsertElement(index, canvas);
        }

        /// <summary>
        /// Inserts path to active page
        /// </summary>
        /// <param name="index">0-based index of element in the children collection before which to insert the path</param>
        /// <param name="path">Path to insert</param>
        /// <returns>The inserted path</returns>
        public XpsPath Insert(int index, XpsPath path)
        {
            return (XpsPath)InsertElement(index, path);
        }

        /// <summary>
        /// Inserts glyphs to active page
        /// </summary>
        /// <param name="index">0-based index of element in the children collection before which to insert the glyphs</param>
        /// <param name="glyphs">Glyphs to insert</param>
        /// <returns>The inserted glyphs</returns>
        public XpsGlyphs Insert(int index, XpsGlyphs glyphs)
        {
            return (XpsGlyphs)InsertElement(index, glyphs);
        }

        private XpsElement RemoveElement(XpsElement baseElement)
        {
            return context.GetCurrentPage().Value.Page().RemoveElement(baseElement);
        }

        /// <summary>
        /// Removes the first occurrence of element from the children collection
        /// </summary>
        /// <param name="element">Element to remove</param>
        /// <returns>The removed element</returns>
        public XpsElement Remove(XpsElement element)
        {
            return RemoveElement(element);
        }

        private XpsElement RemoveElementAt(int index)
        {
            return context.GetCurrentPage().Value.Page().RemoveElement(index);
        }

        /// <summary>
        /// Removes the element at specified index from the children collection
        /// </summary>
        /// <param name="index">0-based index of element in the children collection to remove</param>
        /// <returns>The removed element</returns>
        public XpsElement RemoveAt(int index)
        {
            return RemoveElementAt(index);
        }

        private DocumentEntry AddDocumentEntry(DocumentEntry documentData, bool activate)
        {
            context.SetActiveIndex(this.documentSequence.GetPages().Count + 1);

            this.documentSequence.GetPages().Add(documentData);

            if (activate)
                context.SetCurrentDocument(new KeyValuePair<int, DocumentEntry>(this.documentSequence.GetPages().Count,
                    documentData));

            return documentData;
        }

        /// <summary>
        /// Adds a new document, default size A4 (816x1056)
        /// </summary>        
        /// <param name="activate">Specifies whether to select the new page as active or not</param>
        public void AddDocument(bool activate = true)
        {
            AddDocument(816f, 1056f, activate);
        }

        /// <summary>
        /// Adds a new document, specified size
        /// </summary>
        /// <param name="width">document width</param>
        /// <param name="height">document height</param>
        /// <param name="activate">Specifies whether to select the new page as active or not</param>
        public void AddDocument(float width, float height, bool activate = true)
        {
            var xpsDocData = AddDocumentEntry(new DocumentEntry(), activate);

            PageDocument pageData = new PageDocument(context);
            pageData.Page().Width = width;
            pageData.Page().Height = height;
            xpsDocData.GetPages().Add(pageData);

            if (activate)
                context.SetCurrentPage(new KeyValuePair<int, PageDocument>(1, pageData));
        }

        private DocumentEntry InsertDocumentEntry(int index, DocumentEntry documentData, bool activate)
        {
            if (index < 1 || index > this.documentSequence.GetPages().Count)
                throw new ArgumentException(String.Format("Wrong document number {0}", index));

            context.SetActiveIndex(this.documentSequence.GetPages().Count + 1);

            KeyValuePair<int, DocumentEntry> currentDocument = context.GetCurrentDocument();
            int curDocNumber = currentDocument.Key;
            int newCurDocNumber = curDocNumber;

            if (currentDocument.Key >= index)
                newCurDocNumber++;

            this.documentSequence.GetPages().Insert(index - 1, documentData);

            if (activate)
                context.SetCurrentDocument(new KeyValuePair<int, DocumentEntry>(index, documentData));
            else
                if (newCurDocNumber != curDocNumber)
                    context.SetCurrentDocument(new KeyValuePair<int, DocumentEntry>(newCurDocNumber,
                        this.documentSequence.GetPages()[newCurDocNumber - 1]));

            return documentData;
        }

        /// <summary>
        /// Adds a new document to specified index, size A4 (816x1056)
        /// </summary>        
        /// <param name="index">document Index</param>        
        /// <param name="activate">Specifies whether to select the new page as active or not</param>
        public void InsertDocument(int index, bool activate = true)
        {
            InsertDocument(index, 816f, 1056f, activate);
        }

        /// <summary>
        /// Adds a new document to specified index, size A4 (816x1056)
        /// </summary>
        /// <param name="index">Document Index</param>
        /// <param name="width">document width</param>
        /// <param name="height">document height</param>
        /// <param name="activate">Specifies whether to select the new page as active or not</param>
        public void InsertDocument(int index, float width, float height, bool activate = true)
        {
            if (index < 1 || index > this.documentSequence.GetPages().Count)
                throw new ArgumentException(String.Format("Wrong document number {0}", index));

            var xpsDocData = InsertDocumentEntry(index, new DocumentEntry(), activate);

            PageDocument pageData = new PageDocument(context);
            pageData.Page().Width = width;
            pageData.Page().Height = height;
            xpsDocData.GetPages().Add(pageData);

            if (activate)
                context.SetCurrentPage(new KeyValuePair<int, PageDocument>(1, pageData));
        }

        private DocumentEntry RemoveDocumentEntry(int index, DocumentEntry documentData)
        {
            this.context.SetActiveIndex(index);

            KeyValuePair<int, DocumentEntry> currentDocument = context.GetCurrentDocument();
            int curDocNumber = currentDocument.Key;
            int newCurDocNumber = curDocNumber;

            //Decrement doc number if doc deleted from pages below doc and also if deleted last doc
            if (curDocNumber > index ||
                    (curDocNumber == index && index == this.documentSequence.GetPages().Count))
                --newCurDocNumber;

            this.documentSequence.GetPages().Remove(documentData);

            if (newCurDocNumber != curDocNumber ||
                index == curDocNumber)
            {
                context.SetCurrentDocument(new KeyValuePair<int, DocumentEntry>(newCurDocNumber,
                        this.documentSequence.GetPages()[newCurDocNumber - 1]));
                context.SetCurrentPage(new KeyValuePair<int, PageDocument>(1,
                    this.context.GetCurrentDocument().Value.GetPages()[0]));
                this.RefreshCurrentPage();
            }

            return documentData;
        }

        /// <summary>
        /// Removes document at specified index
        /// </summary>        
        /// <param name="index">document Index</param>      
        public void RemoveDocumentAt(int index)
        {
            if (this.documentSequence.GetPages().Count == 1)
                throw new ArgumentException("Can't remove last document from XpsDocument");

            if (index < 1 || index > this.documentSequence.GetPages().Count)
                throw new ArgumentException(String.Format("Wrong document number {0}", index));

            this.RemoveDocumentEntry(index, this.documentSequence.GetPages()[index - 1]);
        }

        private PageDocument AddPageDocument(PageDocument pageData, bool activate)
        {
            context.SetActiveIndex(this.context.GetCurrentDocument().Value.GetPages().Count + 1);

            this.context.GetCurrentDocument().Value.GetPages().Add(pageData);
            if (activate)
                context.SetCurrentPage(new KeyValuePair<int, PageDocument>(this.context.GetCurrentDocument().Value.GetPages().Count, pageData));

            return pageData;
        }

        /// <summary>
        /// Adds a new page to the active document, default size A4 (816x1056)
        /// </summary>
        /// <param name="activate">Specifies whether to select the new page as active or not</param>
        public XpsPage AddPage(bool activate = true)
        {
            return AddPage(816f, 1056f, activate);
        }

        /// <summary>
        /// Adds a new page to the active document
        /// </summary>
        /// <param name="activate">Specifies whether to select the new page as active or not</param>
        public XpsPage AddPage(float width, float height, bool activate = true)
        {
            XpsPage page = AddPageDocument(new PageDocument(context), activate).Page();
            page.Width = width;
            page.Height = height;
            return page;
        }

        /// <summary>
        /// Adds a new page to the active document
        /// </summary>
        /// <param name="activate">Specifies whether to select the new page as active or not</param>
        public XpsPage AddPage(XpsPage page, bool activate = true)
        {
            return AddPageDocument(ReferenceEquals(page.Context, context) ? new PageDocument(context, page) :
                page.GetData().CloneForDocument(context), activate).Page();
        }

        /// <summary>
        /// Removes a page
        /// </summary>        
        /// <param name="page">page</param>        
        public XpsPage RemovePage(XpsPage page)
        {
            if (context.GetCurrentDocument().Value.GetPages().Count == 1)
                throw new ArgumentException("Can't remove last page from document");

            page.Clear(false);
            return RemovePageDocument(context.GetCurrentDocument().Value.GetPages().IndexOf(page.GetData()) + 1, page.GetData()).Page();
        }

        private PageDocument InsertPageDocument(int index, PageDocument pageData, bool activate)
        {
            if (index < 1 || index > this.context.GetCurrentDocument().Value.GetPages().Count)
                throw new ArgumentException(String.Format("Wrong page number {0}", index));

            context.SetActiveIndex(this.context.GetCurrentDocument().Value.GetPages().Count + 1);

            KeyValuePair<int, PageDocument> currentPage = context.GetCurrentPage();
            int curPageNumber = currentPage.Key;
            int newCurPageNumber = curPageNumber;

            if (currentPage.Key >= index)
                newCurPageNumber++;

            this.context.GetCurrentDocument().Value.GetPages().Insert(index - 1, pageData);

            if (activate)
                context.SetCurrentPage(new KeyValuePair<int, PageDocument>(index, pageData));
            else
                if (newCurPageNumber != curPageNumber)
                    context.SetCurrentPage(new KeyValuePair<int, PageDocument>(newCurPageNumber,
                        this.context.GetCurrentDocument().Value.GetPages()[newCurPageNumber - 1]));

            return pageData;
        }

        /// <summary>
        /// Adds a new page to the specified index for active document, default size A4 (816x1056)
        /// </summary>        
        /// <param name="index">Page Index</param>        
        /// <param name="activate">Specifies whether to select the new page as active or not</param>
        public XpsPage InsertPage(int index, bool activate = true)
        {
            return InsertPage(index, 816f, 1056f, activate);
        }

        /// <summary>
        /// Adds a new page to the specified index for active document
        /// </summary>
        /// <param name="index">Page Index</param>        
        /// <param name="width">document width</param>
        /// <param name="height">document height</param>
        /// <param name="activate">Specifies whether to select the new page as active or not</param>
        public XpsPage InsertPage(int index, float width, float height, bool activate = true)
        {
            if (index < 1 || index > this.context.GetCurrentDocument().Value.GetPages().Count)
                throw new ArgumentException(String.Format("Wrong page number {0}", index));

            XpsPage page = InsertPageDocument(index, new PageDocument(context), activate).Page();
            page.Width = width;
            page.Height = height;
            return page;
        }

        /// <summary>
        /// Adds a new page to the specified index for active document
        /// </summary>
        /// <param name="index">Page Index</param>        
        /// <param name="activate">Specifies whether to select the new page as active or not</param>
        public XpsPage InsertPage(int index, XpsPage page, bool activate = true)
        {
            return InsertPageDocument(index, ReferenceEquals(page.Context, context) ? new PageDocument(context, page) :
                page.GetData().CloneForDocument(context), activate).Page();
        }

        private PageDocument RemovePageDocument(int index, PageDocument pageData)
        {
            this.context.SetActiveIndex(index);

            KeyValuePair<int, PageDocument> currentPage = context.GetCurrentPage();
            int curPageNumber = currentPage.Key;
            int newCurPageNumber = curPageNumber;

            //Decrement page number if page deleted from pages below page and also if deleted last page
            if (curPageNumber > index ||
                    (curPageNumber == index && index == this.context.GetCurrentDocument().Value.GetPages().Count))
                --newCurPageNumber;

            this.context.GetCurrentDocument().Value.GetPages().Remove(pageData);

            if (newCurPageNumber != curPageNumber ||
                index == curPageNumber)
            {
                context.SetCurrentPage(new KeyValuePair<int, PageDocument>(newCurPageNumber,
                    this.context.GetCurrentDocument().Value.GetPages()[newCurPageNumber - 1]));
                RefreshCurrentPage();
            }

            return pageData;
        }

        /// <summary>
        /// Removes a page at specified index
        /// </summary>        
        /// <param name="index">page Index</param>      
        public XpsPage RemovePageAt(int index)
        {
            if (this.context.GetCurrentDocument().Value.GetPages().Count == 1)
                throw new ArgumentException("Can't remove last page from document");

            if (index < 1 || index > this.context.GetCurrentDocument().Value.GetPages().Count)
                throw new ArgumentException(String.Format("Wrong page number {0}", index));

            return this.RemovePageDocument(index, context.GetCurrentDocument().Value.GetPages()[index - 1]).Page();
        }

        /// <summary>
        /// Creates a canvas with intitial region bounds filled.
        /// </summary>
        public XpsCanvas CreateCanvas()
        {
            return context.GetCurrentPage().Value.Page().AddElement(context);
        }

        /// <summary>
        /// Creates a canvas with with intitial region bounds filled and adds to document
        /// </summary>
        public XpsCanvas AddCanvas()
        {
            return Add(CreateCanvas());
        }

        /// <summary>
        /// Creates a canvas with with intitial region bounds filled and adds to document
        /// </summary>
        public XpsCanvas InsertCanvas(int index)
        {
            return Insert(index, CreateCanvas());
        }

        /// <summary>
        /// Creates a path with specified data.
        /// </summary>
        public XpsPath CreatePath(XpsPathGeometry data)
        {
            return context.GetCurrentPage().Value.Page().AddElement(context, data);
        }

        /// <summary>
        /// Creates a path with specified data and adds to document
        /// </summary>
        public XpsPath AddPath(XpsPathGeometry data)
        {
            return Add(CreatePath(data));
        }

        /// <summary>
        /// Creates a path with specified data and adds to document
        /// </summary>
        public XpsPath InsertPath(int index, XpsPathGeometry data)
        {
            return Insert(index, CreatePath(data));
        }

        /// <summary>
        /// Creates glyphs with embedded font
        /// </summary>
        public XpsGlyphs CreateGlyphs(string fontFamily, float fontRenderingEmSize,
            FontStyle fontStyle, float originX, float originY, string unicodeString)
        {
            return context.GetCurrentPage().Value.Page().AddElement(context, fontFamily, fontRenderingEmSize, fontStyle, originX, originY, unicodeString);
        }

        /// <summary>
        /// Creates glyphs with specified font
        /// </summary>
        public XpsGlyphs CreateGlyphs(XpsFont font, float fontRenderingEmSize,
            float originX, float originY, string unicodeString)
        {
            return context.GetCurrentPage().Value.Page().AddElement(context, font, fontRenderingEmSize, originX, originY, unicodeString);
        }

        /// <summary>
        /// Creates glyphs with embedded font And adds to document
        /// </summary>
        public XpsGlyphs AddGlyphs(string fontFamily, float fontRenderingEmSize,
           FontStyle fontStyle, float originX, float originY, string unicodeString)
        {
            return Add(CreateGlyphs(fontFamily, fontRenderingEmSize, fontStyle, originX, originY, unicodeString));
        }

        /// <summary>
        /// Creates glyphs with embedded font And adds to document.
        /// </summary>
        public XpsGlyphs InsertGlyphs(int index, string fontFamily, float fontSize,
            FontStyle fontStyle, float originX, float originY, string unicodeString)
        {
            return Insert(index, CreateGlyphs(fontFamily, fontSize, fontStyle, originX, originY, unicodeString));
        }

        /// <summary>
        /// Creates glyphs with specified font And adds to document
        /// </summary>
        public XpsGlyphs AddGlyphs(XpsFont font, float fontRenderingEmSize,
            float originX, float originY, string unicodeString)
        {
            return Add(CreateGlyphs(font, fontRenderingEmSize, originX, originY, unicodeString));
        }

        /// <summary>
        /// Creates glyphs with specified font And adds to document.
        /// </summary>
        public XpsGlyphs InsertGlyphs(int index, XpsFont font, float fontSize,
            float originX, float originY, string unicodeString)
        {
            return Insert(index, CreateGlyphs(font, fontSize, originX, originY, unicodeString));
        }

        /// <summary>
        /// Creates matrix.
        /// </summary>
        public XpsMatrix CreateMatrix(float m11, float m12, float m21,
                        float m22, float m31, float m32)
        {
            return context.GetCurrentPage().Value.Page().AddElement(context, m11, m12, m21, m22, m31, m32);
        }

        /// <summary>
        /// Creates empty path geometry.
        /// </summary>
        public XpsPathGeometry CreatePathGeometry()
        {
            return context.GetCurrentPage().Value.Page().CreatePathGeometry(context);
        }

        /// <summary>
        /// Creates path geometry with geometry section.
        /// </summary>
        public XpsPathGeometry CreatePathGeometry(XpsList<XpsPathFigure> pathFigures)
        {
            return context.GetCurrentPage().Value.Page().AddElement(context, pathFigures);
        }

        /// <summary>
        /// Creates path geometry from abbreviated geometry string.
        /// </summary>
        public XpsPathGeometry CreatePathGeometry(string abbreviatedGeometry)
        {
            return context.GetCurrentPage().Value.Page().AddElement(context, abbreviatedGeometry);
        }

        /// <summary>
        /// Creates path figure with specified start point.
        /// </summary>
        public XpsPathFigure CreatePathFigure(PointF startPoint, bool isClosed = false)
        {
            return context.GetCurrentPage().Value.Page().AddElement(context, startPoint, isClosed);
        }

        /// <summary>
        /// Creates path figure with specified start point and segments.
        /// </summary>
        public XpsPathFigure CreatePathFigure(PointF startPoint,
           XpsList<XpsPathSegment> segments, bool isClosed = false)
        {
            return context.GetCurrentPage().Value.Page().AddElement(context, startPoint, segments, isClosed);
        }
        /// <summary>
        /// Creates arc segment with specified data.
        /// </summary>
        public XpsArcSegment CreateArcSegment(PointF point, SizeF size,
            float rotationAngle, bool isLargeArc,
            XpsSweepDirection sweepDirection, bool isStroked = true)
        {
            return context.GetCurrentPage().Value.Page().AddElement(context, point, size, rotationAngle,
                    isLargeArc, sweepDirection, isStroked);
        }

        /// <summary>
        /// Creates polyline segment with specified points and current fill value.
        /// </summary>
        public XpsPolyLineSegment CreatePolyLineSegment(PointF[] points, bool isStroked = true)
        {
            return context.GetCurrentPage().Value.Page().AddElement(context, points, isStroked);
        }

        /// <summary>
        /// Creates poly bezier with specified points and current fill value.
        /// </summary>
        public XpsPolyBezierSegment CreatePolyBezierSegment(PointF[] points, bool isStroked = true)
        {
            return context.GetCurrentPage().Value.Page().AddElementPolyBezier(context, points, isStroked);
        }

        /// <summary>
        /// Creates poly bezier with specified points and current fill value.
        /// </summary>
        public XpsPolyQuadraticBezierSegment CreatePolyQuadraticBezierSegment(
            PointF[] points, bool isStroked = true)
        {
            return context.GetCurrentPage().Value.Page().AddElementPolyQuadraticBezier(context, points, isStroked);
        }

        /// <summary>
        /// Creates solid color brush with specified color.
        /// </summary>
        public XpsSolidColorBrush CreateSolidColorBrush(XpsColor color)
        {
            return context.GetCurrentPage().Value.Page().AddElement(context, color);
        }

        /// <summary>
        /// Creates solid color brush with specified color.
        /// </summary>
        public XpsSolidColorBrush CreateSolidColorBrush(Color color)
        {
            return context.GetCurrentPage().Value.Page().AddElement(context, color);
        }

        /// <summary>
        /// Creates gradient stop with specified color and offset.
        /// </summary>
        public XpsGradientStop CreateGradientStop(XpsColor color, float offset)
        {
            return context.GetCurrentPage().Value.Page().AddElement(context, color, offset);
        }

        /// <summary>
        /// Creates gradient stop with specified color and offset.
        /// </summary>
        public XpsGradientStop CreateGradientStop(Color color, float offset)
        {
            return context.GetCurrentPage().Value.Page().AddElement(context, color, offset);
        }

        /// <summary>
        /// Create linear gradient brush with specified gradient stops and with origin at p1, an end at p2,
        /// and whose color values extend an infinite distance past p2 on the line that passes through p1 and p2
        /// </summary>
        public XpsLinearGradientBrush CreateLinearGradientBrush(List<XpsGradientStop> gradientStops,
            PointF startPoint, PointF endPoint)
        {
            return context.GetCurrentPage().Value.Page().AddElement(context, gradientStops, startPoint, endPoint);
        }

        /// <summary>
        /// Create linear gradient brush with empty gradient stops collection and with origin at p1, an end at p2,
        /// and whose color values extend an infinite distance past p2 on the line that passes through p1 and p2
        /// </summary>
        public XpsLinearGradientBrush CreateLinearGradientBrush(PointF startPoint, PointF endPoint)
        {
            return context.GetCurrentPage().Value.Page().AddElement(context, startPoint, endPoint);
        }

        /// <summary>
        /// Creates radial gradient brush with specified data.
        /// </summary>
        public XpsRadialGradientBrush CreateRadialGradientBrush(List<XpsGradientStop> gradientStops,
                PointF center, PointF gradientOrigin, float radiusX, float radiusY)
        {
            return context.GetCurrentPage().Value.Page().AddElement(context, gradientStops,
                center, gradientOrigin, radiusX, radiusY);
        }

        /// <summary>
        /// Creates radial gradient brush with specified data and with empty gradient stops collection.
        /// </summary>
        public XpsRadialGradientBrush CreateRadialGradientBrush(PointF center,
                    PointF gradientOrigin, float radiusX, float radiusY)
        {
            return context.GetCurrentPage().Value.Page().AddElement(context, center,
                gradientOrigin, radiusX, radiusY);
        }

        /// <summary>
        /// Creates visual brush with specified canvas content.
        /// </summary>
        /// <param name="canvas">Visual brush content</param>
        /// <param name="viewbox">A rectangle for viewbox definition</param>
        /// <param name="viewport"> A rectangle for viewport definition</param>
        /// <returns></returns>
        public XpsVisualBrush CreateVisualBrush(XpsCanvas canvas, RectangleF viewbox, RectangleF viewport)
        {
            return context.GetCurrentPage().Value.Page().AddElement(context, canvas, viewbox, viewport);
        }

        /// <summary>
        /// Creates visual brush with specified path content.
        /// </summary>
        /// <param name="path">Visual brush content</param>
        /// <param name="viewbox">A rectangle for viewbox definition</param>
        /// <param name="viewport"> A rectangle for viewport definition</param>
        /// <returns></returns>
        public XpsVisualBrush CreateVisualBrush(XpsPath path, RectangleF viewbox, RectangleF viewport)
        {
            return context.GetCurrentPage().Value.Page().AddElement(context, path, viewbox, viewport);
        }

        /// <summary>
        /// Creates visual brush with specified glyphs content.
        /// </summary>
        /// <param name="glyphs">Visual brush content</param>
        /// <param name="viewbox">A rectangle for viewbox definition</param>
        /// <param name="viewport">A rectangle for viewport definition</param>
        /// <returns></returns>
        public XpsVisualBrush CreateVisualBrush(XpsGlyphs glyphs, RectangleF viewbox, RectangleF viewport)
        {
            return context.GetCurrentPage().Value.Page().AddElement(context, glyphs, viewbox, viewport);
        }

        /// <summary>
        /// Creates image brush with specified image content.
        /// </summary>
        /// <param name="image">Brush content</param>
        /// <param name="viewbox">A rectangle for viewbox definition</param>
        /// <param name="viewport"> A rectangle for viewport definition</param>
        /// <returns></returns>
        public XpsImageBrush CreateImageBrush(XpsImage image, RectangleF viewbox, RectangleF viewport)
        {
            return context.GetCurrentPage().Value.Page().AddElement(context, image, viewbox, viewport);
        }

        /// <summary>
        /// Creates image brush with specified image content.
        /// </summary>
        /// <param name="imagePath">Brush content</param>
        /// <param name="viewbox">A rectangle for viewbox definition</param>
        /// <param name="viewport"> A rectangle for viewport definition</param>
        /// <returns></returns>
        public XpsImageBrush CreateImageBrush(string imagePath, RectangleF viewbox, RectangleF viewport)
        {
            return context.GetCurrentPage().Value.Page().AddElement(context, imagePath, viewbox, viewport);
        }

        /// <summary>
        /// Creates color with specified Color value.
        /// </summary>
        /// <param name="color">The specified Color value</param>
        /// <returns></returns>
        public XpsColor CreateColor(Color color)
        {
            return context.GetCurrentPage().Value.Page().AddElement(color);
        }

        /// <summary>
        /// Creates color with specified params.
        /// </summary>
        /// <param name="a">Alpha component (0-255)</param>
        /// <param name="r">Red colour componnet(0-255)</param>
        /// <param name="g">Green colour componnet(0-255)</param>
        /// <param name="b">Blue colour componnet(0-255)</param>
        /// <returns></returns>
        public XpsColor CreateColor(int a, int r, int g, int b)
        {
            return context.GetCurrentPage().Value.Page().AddElement(a, r, g, b);
        }

        /// <summary>
        /// Creates color with specified params.
        /// </summary>
        /// <param name="r">Red colour componnet(0-255)</param>
        /// <param name="g">Green colour componnet(0-255)</param>
        /// <param name="b">Blue colour componnet(0-255)</param>
        /// <returns></returns>
        public XpsColor CreateColor(int r, int g, int b)
        {
            return context.GetCurrentPage().Value.Page().AddElement(r, g, b);
        }

        /// <summary>
        /// Creates color with specified params.
        /// </summary>
        /// <param name="a">Alpha component (0-1)</param>
        /// <param name="r">Red colour componnet(0-1)</param>
        /// <param name="g">Green colour componnet(0-1)</param>
        /// <param name="b">Blue colour componnet(0-1)</param>
        public XpsColor CreateColor(float a, float r, float g, float b)
        {
            return context.GetCurrentPage().Value.Page().AddElement(a, r, g, b);
        }

        /// <summary>
        /// Creates color with specified params.
        /// </summary>
        /// <param name="r">Red colour componnet(0-1)</param>
        /// <param name="g">Green colour componnet(0-1)</param>
        /// <param name="b">Blue colour componnet(0-1)</param>
        /// <returns></returns>
        public XpsColor CreateColor(float r, float g, float b)
        {
            return context.GetCurrentPage().Value.Page().AddElement(r, g, b);
        }

        /// <summary>
        /// Creates color with specified params.
        /// </summary>
        /// <param name="path">Profile uri.</param>
        /// <param name="components">Color componnets.</param>
        /// <returns></returns>
        public XpsColor CreateColor(String path, params float[] components)
        {
            return context.GetCurrentPage().Value.Page().AddElement(context, path, components);
        }

        /// <summary>
        /// Creates color with specified params.
        /// </summary>
        /// <param name="iccProfile">Profile uri.</param>
        /// <param name="components">Color componnets.</param>
        /// <returns></returns>
        public XpsColor CreateColor(XpsIccProfile iccProfile, params float[] components)
        {
            return context.GetCurrentPage().Value.Page().AddElement(context, iccProfile, components);
        }

        /// <summary>
        /// Creates image with specified path and type.
        /// </summary>
        /// <param name="imagePath">The uniform resourse locator.</param>
        /// <returns></returns>
        public XpsImage CreateImage(String imagePath)
        {
            return context.GetCurrentPage().Value.Page().AddElementImage(context, imagePath);
        }

        /// <summary>
        /// Creates image with specified <paramref name="stream"/> and format.
        /// </summary>
        /// <param name="stream">The imege stream.</param>
        /// <returns></returns>
        public XpsImage CreateImage(Stream stream)
        {
            return context.GetCurrentPage().Value.Page().AddElement(context, stream);
        }

        /// <summary>
        /// Creates image with specified <paramref name="stream"/> and windowsMediaPhoto format.
        /// </summary>
        /// <param name="stream">The imege stream.</param>
        /// <returns></returns>
        public XpsImage CreateWdpImage(Stream stream)
        {
            return context.GetCurrentPage().Value.Page().AddElementImage(context, stream);
        }

        public XpsIccProfile CreateIccProfile(String iccProfilePath)
        {
            return context.GetCurrentPage().Value.Page().AddElementIccProfile(context, iccProfilePath);
        }

        public XpsIccProfile CreateIccProfile(Stream stream)
        {
            return context.GetCurrentPage().Value.Page().AddElementIccProfile(context, stream);
        }

        /// <summary>
        /// Creates font with specified family and style
        /// </summary>
        /// <param name="fontFamily">Font family name</param>
        /// <param name="fontStyle">Font style</param>
        /// <returns></returns>
        public XpsFont CreateFont(String fontFamily, FontStyle fontStyle)
        {
            return context.GetCurrentPage().Value.Page().AddElement(context, fontFamily, fontStyle);
        }

        /// <summary>
        /// Creates font from SFNG stream
        /// </summary>
        /// <param name="stream">SFNG stream</param>
        /// <returns></returns>
        public XpsFont CreateFont(Stream stream)
        {
            return context.GetCurrentPage().Value.Page().AddElementFont(context, stream);
        }

        /// <summary>
        /// Creates outline entry on current page and adds to current document
        /// </summary>
        /// <param name="description"> Outline element descriptionig </param>
        /// <param name="outlineLevel"> Outline element level </param>
        /// <param name="target"> Outline element target</param>
        public void AddOutlineEntry(string description, int outlineLevel, XpsHyperlinkTarget target)
        {
            OutlineEntry entry = new OutlineEntry(description, outlineLevel, target);

            IList<OutlineEntry> entries = null;
            if (!context.GetOutlineEntries().TryGetValue(
                context.GetCurrentDocument().Value, out entries))
            {
                context.GetOutlineEntries().Add(context.GetCurrentDocument().Value, entries = new List<OutlineEntry>());
            }

            entries.Add(entry);
            if (target is XpsElementLinkTarget)
            {
                context.GetCurrentPage().Value.RegisterElementScoped(entry, ElementOptions.LinkOutlineKey, true);
                context.GetCurrentPage().Value.RegisterElementScoped(((XpsElementLinkTarget)target).GetElement(),
                    ElementOptions.ElementNodeKey, true);
            }
        }
    }
}
