/*
 * Image save options that set the export format to TIFF when constructed.
 */
namespace Aspose.Xps
{
    public class TiffSaveOptions : ImageSaveOptions
    {
        public TiffSaveOptions()
        {
            base.SetFormat(ExportFormat.Tiff);
        }
    }
}
