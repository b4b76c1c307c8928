/// <summary>
/// Kinds of metafile data: plain or placeable WMF, plain EMF, and EMF+ with or without the EMF
/// records beside it.
/// </summary>
internal enum MetafileKind
{
    None,
    Wmf,
    PlaceableWmf,
    Emf,
    EmfPlusOnly,
    EmfPlusDual
}
