/// <summary>
/// Kind of image held in a packed image blob; Null marks a code that is not recognised.
/// </summary>
internal enum ImageKind
{
    Null,
    EMF,
    WMF,
    PNG
}
