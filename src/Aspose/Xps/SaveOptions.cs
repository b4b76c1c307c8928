/*
 * Base for every save-option class, holding the export format that each concrete subclass sets in
 * its constructor.
 */
namespace Aspose.Xps
{
    public abstract class SaveOptions
    {
        /// <summary>
        /// Keeps the enum's zero value until SetFormat is called.
        /// </summary>
        private ExportFormat format;

        internal SaveOptions()
        {
        }

        
        internal ExportFormat GetFormat()
        {
            return this.format;
        }

        
        internal void SetFormat(ExportFormat value)
        {
            this.format = value;
        }
    }
}
