namespace Aspose.Xps.XpsModel
{
    /// <summary>
    /// Target of a hyperlink: an element of the document or an external resource.
    /// </summary>
    public abstract class XpsHyperlinkTarget
    {
        internal XpsHyperlinkTarget()
        {
        }
    }
}
