/*
 * Writes a document out as an XPS package by walking its model as a visitor. BeginSave first
 * collects each page's resources into a shared conversion context and then saves the package.
 * After that, page documents, pages, canvases, paths, glyph runs, geometries and brushes are
 * passed, mostly in enter and exit pairs, to an XpsMarkupWriter created for each page document. On
 * leaving an element, the fonts, images and colour profiles it uses are registered as resources of
 * the current page. EndSave resets the context and adds and checks the package relationships, and
 * Cleanup clears the page registrations.
 */
using System.Collections.Generic;

internal sealed class XpsSaveWriter : SaveVisitorBase
{
  /// <summary>
  /// The package parts being saved: created once per writer, filled by BeginSave and the page
  /// visits, and handed out by GetResources.
  /// </summary>
  private readonly PackageSource resources;
  /// <summary>
  /// This is set only in BeginSave, so every visit and EndSave must come after it.
  /// </summary>
  private ConversionContext context;
  /// <summary>
  /// Replaced on each VisitEnter of a page document; all later visits write through the writer of
  /// the latest page document.
  /// </summary>
  private XpsMarkupWriter writer;
  private Aspose.Xps.XpsSaveOptions saveOptions;

  internal XpsSaveWriter(Aspose.Xps.XpsDocument document, Aspose.Xps.SaveOptions saveOptions) : base(document, saveOptions)
  {
    this.resources = new PackageSource();
    // The cast throws InvalidCastException when the options are not XpsSaveOptions.
    this.saveOptions = (Aspose.Xps.XpsSaveOptions)saveOptions;
  }

  internal PackageSource GetResources()
  {
    return this.resources;
  }

  internal override void BeginSave()
  {
    // The context must exist before collection, because each collected page is read into it.
    this.context = new ConversionContext(this.document.GetContext(), this.resources);
    {
      this.CollectPageResources();
    }

    this.document.SavePackage(this.resources);
  }

  internal override void EndSave()
  {
    this.context.Reset();
    PackageRelationshipWriter.AddDocumentSequenceRelationship(this.resources, false);
    RelationshipTargetValidator.Validate(this.resources, false);
  }

  internal override void FinishSave()
  {
  }

  internal override void Cleanup()
  {
    this.document.GetContext().ClearRegisteredPages();
  }

  internal override void VisitEnter(PageDocument a)
  {
    // The page is begun and its part added before the new writer is built on the same context.
    this.context.BeginPage(a);
    this.context.AddPagePart();
    this.writer = new XpsMarkupWriter(this.context);
    this.writer.WriteDocumentStart(a);
  }

  internal override void VisitExit(PageDocument a)
  {
    this.context.EndPage(a);
    a.WriteTicket(this.document.GetContext(), this.resources, this.context.rtx());
    this.writer.FinishDocument(a);
  }

  internal override bool VisitEnterPage(Aspose.Xps.XpsModel.XpsPage page)
  {
    this.writer.WritePage(page);
    return true;
  }

  internal override void VisitExitPage(Aspose.Xps.XpsModel.XpsPage page)
  {
    this.writer.FinishPage(page);
  }

  internal override void VisitEnterCanvas(Aspose.Xps.XpsModel.XpsCanvas canvas)
  {
    this.writer.WriteCanvas(canvas);
  }

  internal override void VisitExitCanvas(Aspose.Xps.XpsModel.XpsCanvas canvas)
  {
    this.writer.FinishCanvas(canvas);
    // Resources are registered after the element's markup is finished, against the page the
    // context currently holds.
    SerializeBrushResources(canvas.OpacityMask);
  }

  internal override bool VisitEnterPath(Aspose.Xps.XpsModel.XpsPath path)
  {
    this.writer.WritePath(path);
    return true;
  }

  internal override void VisitExitPath(Aspose.Xps.XpsModel.XpsPath path)
  {
    this.writer.FinishPath(path);
    SerializeBrushResources(path.Fill);
    SerializeBrushResources(path.Stroke);
    SerializeBrushResources(path.OpacityMask);
  }

  internal override void VisitEnterGlyphs(Aspose.Xps.XpsModel.XpsGlyphs glyphs)
  {
    // The font's path is stored on the glyphs before writing, so the markup and VisitExitGlyphs,
    // which registers that URI as a page resource, use the same value.
    glyphs.SetFontUri(glyphs.Font.GetPath());
    this.writer.WriteGlyphs(glyphs);
  }

  internal override void VisitExitGlyphs(Aspose.Xps.XpsModel.XpsGlyphs glyphs)
  {
    this.writer.FinishGlyphs(glyphs);
    this.context.AddPageResource(glyphs.GetFontUri());
    SerializeBrushResources(glyphs.Fill);
    SerializeBrushResources(glyphs.OpacityMask);
  }

  internal override void VisitEnterGeometry(Aspose.Xps.XpsModel.XpsPathGeometry pathGeometry)
  {
    this.writer.WritePathGeometry(pathGeometry);
  }

  internal override void VisitExitGeometry(Aspose.Xps.XpsModel.XpsPathGeometry pathGeometry)
  {
    this.writer.FinishPathGeometry(pathGeometry);
  }

  internal override bool VisitEnterFigure(Aspose.Xps.XpsModel.XpsPathFigure figure)
  {
    // The figure is written only while the writer reports nothing written under this name; the
    // flag is returned either way, so false means none of this figure was written.
    bool attachable = !this.writer.IsResourceWritten(StringTable.Lookup(-823220912));
    // Need to attach attributes
    if (attachable)
    {
      this.writer.WritePathFigure(figure);
    }

    return attachable;
  }

  internal override void VisitExitFigure(Aspose.Xps.XpsModel.XpsPathFigure figure)
  {
    this.writer.FinishPathFigure(figure);
  }

  internal override void VisitArcSegment(Aspose.Xps.XpsModel.XpsArcSegment arcSegment)
  {
    this.writer.WriteArcSegment(arcSegment);
  }

  internal override void VisitPolyLineSegment(Aspose.Xps.XpsModel.XpsPolyLineSegment polyLineSegment)
  {
    this.writer.WritePolyLineSegment(polyLineSegment);
  }

  internal override void VisitPolyBezierSegment(Aspose.Xps.XpsModel.XpsPolyBezierSegment polyBezierSegment)
  {
    this.writer.WritePolyBezierSegment(polyBezierSegment);
  }

  internal override void VisitPolyQuadraticSegment(Aspose.Xps.XpsModel.XpsPolyQuadraticBezierSegment polyQuadraticBezierSegment)
  {
    this.writer.WritePolyQuadraticBezierSegment(polyQuadraticBezierSegment);
  }

  internal override void VisitMatrix(Aspose.Xps.XpsModel.XpsMatrix matrix)
  {
    this.writer.WriteMatrixAttribute(matrix, string.Empty);
  }

  internal override void VisitSolidBrush(Aspose.Xps.XpsModel.XpsSolidColorBrush solidColorBrush)
  {
    this.writer.WriteSolidColorBrush(solidColorBrush);
  }

  internal override void VisitImageBrush(Aspose.Xps.XpsModel.XpsImageBrush imageBrush)
  {
    // The image's path is stored first; SerializeBrushResources later registers that stored
    // ImageSource for the page.
    imageBrush.SetImageSource(imageBrush.Image.GetPath());
    this.writer.WriteImageBrush(imageBrush);
  }

  internal override void VisitEnterVisualBrush(Aspose.Xps.XpsModel.XpsVisualBrush visualBrush)
  {
    this.writer.WriteVisualBrush(visualBrush);
  }

  internal override void VisitExitVisualBrush(Aspose.Xps.XpsModel.XpsVisualBrush visualBrush)
  {
    this.writer.FinishVisualBrush(visualBrush);
  }

  internal override void VisitLinearGradientBrush(Aspose.Xps.XpsModel.XpsLinearGradientBrush linearGradientBrush)
  {
    this.writer.WriteLinearGradientBrush(linearGradientBrush);
    // Opening and closing calls nest in mirror order: the brush, then its stop collection, then
    // each stop through Accept, which comes back to VisitGradientStop.
    this.writer.WriteGradientBrushStart(linearGradientBrush, StringTable.Lookup(-823305099));

    foreach (Aspose.Xps.XpsModel.XpsGradientStop stop in linearGradientBrush.GradientStops)
    {
      stop.Accept(this);
    }

    this.writer.FinishGradientBrushStart(linearGradientBrush, StringTable.Lookup(-823305099));
    this.writer.FinishLinearGradientBrush(linearGradientBrush);
  }

  internal override void VisitRadialGradientBrush(Aspose.Xps.XpsModel.XpsRadialGradientBrush radialGradientBrush)
  {
    this.writer.WriteRadialGradientBrush(radialGradientBrush);
    this.writer.WriteGradientBrushStart(radialGradientBrush, StringTable.Lookup(-823225340));

    foreach (Aspose.Xps.XpsModel.XpsGradientStop stop in radialGradientBrush.GradientStops)
    {
      stop.Accept(this);
    }

    this.writer.FinishGradientBrushStart(radialGradientBrush, StringTable.Lookup(-823225340));
    this.writer.FinishRadialGradientBrush(radialGradientBrush);
  }

  internal override void VisitGradientStop(Aspose.Xps.XpsModel.XpsGradientStop gradientStop)
  {
    this.writer.WriteGradientStop(gradientStop);
  }

  internal override bool VisitEnterList<T>(ElementCollection<T> arbitraryObject)
  {
    return this.writer.WriteResourceOnce<T>(arbitraryObject);
  }

  internal override void VisitExitList<T>(ElementCollection<T> arbitraryObject)
  {
    this.writer.FinishResource<T>(arbitraryObject);
  }

  private void CollectPageResources()
  {
    // The counter starts at 1 and rises after each collected page, and it is not reset per
    // document. While IsDocInfoInited is false, four pages in all are collected (the counter then
    // reads 5). After that, each later document still collects its first page before the check
    // ends its loop.
    int pageCount = 1;

    for (int documentIndex = 0; documentIndex < this.document.DocumentCount; documentIndex++)
    {
      // Documents and pages are selected by 1-based number, hence the +1.
      this.document.SelectActiveDocument(documentIndex + 1);

      int idx = 0;
      // The page count of the current document is read again on each pass.
      while (idx < this.cfv().GetCurrentDocument().Value.GetPages().Count)
      {
        this.document.SelectActivePage(idx + 1);

        this.cfv().RegisterCurrentPage(ElementOptions.Resources);
        this.cfv().RegisterCurrentPage(ElementOptions.Content);

        this.context.CollectCurrentPage();
        pageCount++;
        if (!this.cfv().IsDocInfoInited() && pageCount > 4)
          break;

        ++idx;
      }
    }
    
    this.context.EndCollection();
  }

  private void SerializeBrushResources(Aspose.Xps.XpsModel.XpsBrush brush)
  {
    // A missing brush adds nothing, and so does a brush of any kind not tested below.
    if (brush == null)
    {
      return;
    }

    // Serialize an image
    if (brush is Aspose.Xps.XpsModel.XpsImageBrush)
    {
      this.context.AddPageResource(((Aspose.Xps.XpsModel.XpsImageBrush)brush).ImageSource);
    }

    // Serialize icc profiles
    List<Aspose.Xps.XpsModel.XpsGradientStop> gradients = null;
    // Each gradient stop whose colour is ICC-based adds its profile path; other stops add nothing.
    if (brush is Aspose.Xps.XpsModel.XpsGradientBrush)
    {
      gradients = ((Aspose.Xps.XpsModel.XpsGradientBrush)brush).GradientStops;
    }

    if (gradients != null)
    {
      foreach (Aspose.Xps.XpsModel.XpsGradientStop gs in gradients)
      {
        if (gs.Color is Aspose.Xps.XpsModel.XpsIccBasedColor)
        {
          this.context.AddPageResource(((Aspose.Xps.XpsModel.XpsIccBasedColor)gs.Color).GetProfilePath());
        }
      }
    }

    if (brush is Aspose.Xps.XpsModel.XpsSolidColorBrush)
    {
      Aspose.Xps.XpsModel.XpsSolidColorBrush solidBrush = (Aspose.Xps.XpsModel.XpsSolidColorBrush)brush;
      // A solid brush adds a profile path only when its colour is ICC-based.
      if (solidBrush.Color is Aspose.Xps.XpsModel.XpsIccBasedColor)
      {
        this.context.AddPageResource(((Aspose.Xps.XpsModel.XpsIccBasedColor)solidBrush.Color).GetProfilePath());
      }
    }
  }
}
