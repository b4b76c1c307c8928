/// <summary>
/// Options for creating an embedded font.
/// </summary>
[System.Flags]
internal enum RenderFlags
{
    None = 0,
    /// <summary>
    /// Text is drawn as outlines, so the whole font is embedded without a subset tag.
    /// </summary>
    Outlined = 4,
}
