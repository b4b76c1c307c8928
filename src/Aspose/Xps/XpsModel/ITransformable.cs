namespace Aspose.Xps.XpsModel
{
    /// <summary>
    /// An element (geometry or brush) whose coordinates are mapped through a transform.
    /// </summary>
    public interface ITransformable
    {
        /// <summary>
        /// The transform, or null for none.
        /// </summary>
        XpsMatrix Transform { get; set; }
    }
}
