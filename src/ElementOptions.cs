/// <summary>
/// The groups a page's element registry keeps elements under.
/// </summary>
internal enum ElementOptions
{
    /// <summary>
    /// Elements of the page's content.
    /// </summary>
    Content = 0,
    /// <summary>
    /// Elements kept as resources of the page.
    /// </summary>
    Resources = 1,
    /// <summary>
    /// Elements an outline entry or hyperlink points to.
    /// </summary>
    ElementNodeKey = 2,
    /// <summary>
    /// Outline entries that point into the page.
    /// </summary>
    LinkOutlineKey = 3,
}
