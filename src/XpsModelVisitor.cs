/*
 * Base visitor over an XPS document model whose hooks all do nothing; subclasses override just the
 * enter, exit and visit methods for the elements they care about. The enter hooks for pages,
 * paths, figures and element lists return bool and default to true, and the rest return nothing.
 * The document passed in is kept for subclasses.
 */
using Aspose.Xps;
using Aspose.Xps.XpsModel;

internal class XpsModelVisitor
{
  /// <summary>
  /// Set once by the constructor and read-only afterwards.
  /// </summary>
  internal readonly XpsDocument document;

  internal virtual void VisitEnter(PageDocument drawingContext)
  {
  }

  internal virtual void VisitExit(PageDocument drawingContext)
  {
  }

  internal XpsModelVisitor(XpsDocument visual) => this.document = visual;

  internal virtual bool VisitEnterPage(XpsPage page) => true;

  internal virtual void VisitExitPage(XpsPage page)
  {
  }

  internal virtual void VisitEnterCanvas(XpsCanvas canvas)
  {
  }

  internal virtual void VisitExitCanvas(XpsCanvas canvas)
  {
  }

  internal virtual bool VisitEnterPath(XpsPath path) => true;

  internal virtual void VisitExitPath(XpsPath path)
  {
  }

  internal virtual void VisitEnterGlyphs(XpsGlyphs glyphs)
  {
  }

  internal virtual void VisitExitGlyphs(XpsGlyphs glyphs)
  {
  }

  internal virtual void VisitEnterGeometry(XpsPathGeometry pathGeometry)
  {
  }

  internal virtual void VisitExitGeometry(XpsPathGeometry pathGeometry)
  {
  }

  internal virtual bool VisitEnterFigure(XpsPathFigure pathFigure) => true;

  internal virtual void VisitExitFigure(XpsPathFigure pathFigure)
  {
  }

  /// <summary>
  /// Segment hooks come singly with no exit pair, as do the matrix, solid, image and gradient
  /// brush, and gradient stop hooks; only visual brushes get both an enter and an exit hook.
  /// </summary>
  internal virtual void VisitArcSegment(XpsArcSegment arcSegment)
  {
  }

  internal virtual void VisitPolyLineSegment(XpsPolyLineSegment polyLineSegment)
  {
  }

  internal virtual void VisitPolyBezierSegment(XpsPolyBezierSegment polyBezierSegment)
  {
  }

  internal virtual void VisitPolyQuadraticSegment(
    XpsPolyQuadraticBezierSegment polyQuadraticBezierSegment)
  {
  }

  internal virtual void VisitMatrix(XpsMatrix matrix)
  {
  }

  internal virtual void VisitSolidBrush(XpsSolidColorBrush solidColorBrush)
  {
  }

  internal virtual void VisitImageBrush(XpsImageBrush imageBrush)
  {
  }

  internal virtual void VisitEnterVisualBrush(XpsVisualBrush visualBrush)
  {
  }

  internal virtual void VisitExitVisualBrush(XpsVisualBrush visualBrush)
  {
  }

  internal virtual void VisitLinearGradientBrush(XpsLinearGradientBrush linearGradientBrush)
  {
  }

  internal virtual void VisitRadialGradientBrush(XpsRadialGradientBrush radialGradientBrush)
  {
  }

  internal virtual void VisitGradientStop(XpsGradientStop gradientStop)
  {
  }

  /// <summary>
  /// The list hooks are generic over any XpsElement collection, so one override serves every
  /// element type.
  /// </summary>
  internal virtual bool VisitEnterList<T>(ElementCollection<T> collection) where T : XpsElement => true;

  internal virtual void VisitExitList<T>(ElementCollection<T> collection) where T : XpsElement
  {
  }
}
