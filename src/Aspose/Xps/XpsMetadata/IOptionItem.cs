namespace Aspose.Xps.XpsMetadata
{
    /// <summary>
    /// An item an option can hold: a scored property or a property.
    /// </summary>
    public interface IOptionItem
    {
    }
}
