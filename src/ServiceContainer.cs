/*
 * Build context that creates its font resolver, layout pass and colour resolver once and returns
 * them from getters. CreateProcessor and CreateSubtableBuilder build a new object on every call.
 */
using Aspose.Xps;

internal sealed class ServiceContainer : BuildContext
{
  private readonly IFontProvider fontProvider;
  private readonly bgn xmlSource;
  private LayoutPass layoutPass;
  private IRunColorResolver options;
  private IRunFontResolver handler;

  public ServiceContainer(IFontProvider resource, bgn xml)
  {
    this.fontProvider = resource;
    this.xmlSource = xml;
    this.handler = (IRunFontResolver) new bsp(this.fontProvider);
    // The handler is already assigned when this object is passed to brt, but options is not yet.
    this.layoutPass = (LayoutPass) new brt(this);
    this.options = (IRunColorResolver) new zk(xml.ruf());
  }

  public yo CreateProcessor() => (yo) new avn();

  public SubtableBuilderBase CreateSubtableBuilder() => (SubtableBuilderBase) new SegmentListBuilder(this);

  public IFontProvider GetFontProvider() => this.fontProvider;

  public IRunFontResolver GetHandler() => this.handler;

  public LayoutPass GetLayoutPass() => this.layoutPass;

  public IRunColorResolver GetOptions() => this.options;
}
