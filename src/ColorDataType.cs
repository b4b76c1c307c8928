/// <summary>
/// The colour space of a colour profile's data, by its four-character signature.
/// </summary>
internal enum ColorDataType : uint
{
    XyzData = 0x58595A20u,
    LabData = 0x4C616220u,
    RgbData = 0x52474220u,
    GrayData = 0x47524159u,
    CmykData = 0x434D594Bu,
    n4colorData = 0x34434C52u,
}
