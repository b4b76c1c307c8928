namespace Aspose.Xps.XpsMetadata
{
    /// <summary>
    /// An item a feature can hold: a property, an option or a nested feature.
    /// </summary>
    public interface IFeatureItem
    {
    }
}
