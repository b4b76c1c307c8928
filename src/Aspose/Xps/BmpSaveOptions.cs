/*
 * Image save options that set the export format to BMP when constructed.
 */
namespace Aspose.Xps
{
    public class BmpSaveOptions : ImageSaveOptions
    {
        public BmpSaveOptions()
        {
            base.SetFormat(ExportFormat.Bmp);
        }
    }
}
