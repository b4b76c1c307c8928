/// <summary>
/// How gradient points are read: in page units, or relative to the filled shape's bounding box.
/// </summary>
internal enum BrushMappingMode
{
    Absolute = 0,
    RelativeToBoundingBox = 1
}
