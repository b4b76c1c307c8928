/// <summary>
/// The CRC variants CrcCalculator can compute.
/// </summary>
internal enum CrcAlgorithm
{
    /// <summary>CRC-16 (polynomial 0x8005, reflected, initial value 0).</summary>
    Crc16,
    /// <summary>CRC-16/CCITT, reflected with initial value 0.</summary>
    CrcCcitt,
    /// <summary>CRC-16/CCITT-FALSE, not reflected, initial value 0xFFFF.</summary>
    CrcCcittFalse,
    /// <summary>CRC-32 as used by zip and PNG.</summary>
    Crc32,
}
