/*
 * Load options that pass ExportFormat.Xps to the LoadOptions base.
 */
using Aspose.Xps;

namespace Aspose.Xps
{
    public class XpsLoadOptions : LoadOptions
    {
        public XpsLoadOptions() : base(ExportFormat.Xps) {}
    }
}
