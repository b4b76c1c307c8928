/// <summary>
/// Windows language identifiers (LCIDs) under which font names are registered.
/// </summary>
internal enum LocaleId
{
    EnglishUnitedStates = 0x0409,
    EnglishUnitedKingdom = 0x0809,
    EnglishAustralia = 0x0C09,
    EnglishCanada = 0x1009,
    EnglishNewZealand = 0x1409,
}
