namespace Aspose.Xps.XpsModel
{
    /// <summary>
    /// An element whose drawing is limited to the area of a geometry.
    /// </summary>
    public interface IClippable
    {
        /// <summary>
        /// The clip geometry, or null when the element is not clipped.
        /// </summary>
        XpsPathGeometry Clip { get; set; }
    }
}
