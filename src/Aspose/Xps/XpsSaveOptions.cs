namespace Aspose.Xps
{
    /// <summary>
    /// Sets the export format to XPS: the document is saved as an XPS package.
    /// </summary>
    public class XpsSaveOptions : SaveOptions
    {
        public XpsSaveOptions()
        {
            base.SetFormat(ExportFormat.Xps);
        }
    }
}
