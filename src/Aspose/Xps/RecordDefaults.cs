/*
 * ContentHandlerBase subclass that adds no members and relies entirely on base behavior.
 */
namespace Aspose.Xps
{
    internal sealed class RecordDefaults : ContentHandlerBase
    {
        public RecordDefaults()
        {
        }
    }
}
