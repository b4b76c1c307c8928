/*
 * A content handler that adds nothing to ContentHandlerBase, so it behaves exactly as its base.
 */
namespace Aspose.Xps
{
    internal sealed class EmptyHandler : ContentHandlerBase
    {
        public EmptyHandler()
        {
        }
    }
}
