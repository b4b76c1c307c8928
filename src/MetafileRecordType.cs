/// <summary>
/// Function numbers of the metafile records the record readers look at.
/// </summary>
internal enum MetafileRecordType : ushort
{
    Eof = 0x0000,
    SetWindowOrg = 0x020B,
    SetWindowExt = 0x020C,
    StretchDib = 0x0F43
}
