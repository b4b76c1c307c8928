namespace Aspose.Xps.XpsModel
{
    /// <summary>
    /// An element drawn through a transform of its own coordinate space.
    /// </summary>
    public interface IRenderTransformable
    {
        /// <summary>
        /// The render transform, or null for none.
        /// </summary>
        XpsMatrix RenderTransform { get; set; }
    }
}
