/// <summary>
/// Kind of an embedded font. The upper-case members name the font file types a font is created
/// from and share their values with the kinds they are embedded as: a TrueType file as TrueType,
/// an OpenType (CFF) file as Type1C, a Type 1 file as Type1. mrk marks the first CFF-based kind,
/// which is written as a CID font of type 0.
/// </summary>
internal enum TextRenderState
{
    Type1 = 0,
    TYPE1 = 0,
    TrueType = 1,
    TRETYPE = 1,
    TRUETYPECOLLECTION = 2,
    Type1C = 3,
    OPENTYPE = 3,
    mrk = 3,
    Type3 = 4,
}
