/*
 * Image save options that set the export format to JPEG when constructed.
 */
namespace Aspose.Xps
{
    public class JpegSaveOptions : ImageSaveOptions
    {
        public JpegSaveOptions()
        {
            base.SetFormat(ExportFormat.Jpeg);
        }
    }
}
