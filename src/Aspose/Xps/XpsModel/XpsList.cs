using System.Collections.Generic;

namespace Aspose.Xps.XpsModel
{
    /// <summary>
    /// List of model elements, such as the figures of a geometry or the segments of a figure.
    /// </summary>
    public class XpsList<T> : List<T> where T : XpsElement
    {
        public XpsList()
        {
        }

        public XpsList(IEnumerable<T> items) : base(items)
        {
        }
    }
}
