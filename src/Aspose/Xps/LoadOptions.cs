/*
 * Base for load settings that records an input format, fixed at construction and readable
 * internally.
 */
namespace Aspose.Xps
{
    public abstract class LoadOptions
    {
        private ExportFormat format;

        internal LoadOptions(ExportFormat inputFormat)
        {
            this.format = inputFormat;
        }

        internal ExportFormat GetFormat()
        {
            return this.format;
        }
    }
}
