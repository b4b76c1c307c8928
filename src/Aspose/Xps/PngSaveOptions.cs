/*
 * Image save options that set the export format to PNG when constructed.
 */
namespace Aspose.Xps
{
    public class PngSaveOptions : ImageSaveOptions
    {
        public PngSaveOptions()
        {
            base.SetFormat(ExportFormat.Png);
        }
    }
}
