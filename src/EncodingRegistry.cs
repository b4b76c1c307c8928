/// <summary>
/// The two predefined encodings of compact fonts, as string ids of the standard strings: the
/// standard encoding (encoding offset 0) and the expert encoding (encoding offset 1).
/// </summary>
internal sealed class EncodingRegistry
{
    private static readonly EncodingRegistry instance = new EncodingRegistry();

    private readonly PredefinedEncoding standard;
    private readonly PredefinedEncoding expert;

    private EncodingRegistry()
    {
        // Runs of first code, first string id, count.
        standard = new PredefinedEncoding(new int[]
        {
            32, 1, 95,
            161, 96, 15,
            177, 111, 4,
            182, 115, 8,
            191, 123, 1,
            193, 124, 8,
            202, 132, 2,
            205, 134, 4,
            225, 138, 1,
            227, 139, 1,
            232, 140, 4,
            241, 144, 1,
            245, 145, 1,
            248, 146, 4
        });
        expert = new PredefinedEncoding(new int[]
        {
            32, 1, 1,
            33, 229, 2,
            36, 231, 8,
            44, 13, 3,
            47, 99, 1,
            48, 239, 10,
            58, 27, 2,
            60, 249, 4,
            65, 253, 5,
            73, 258, 1,
            76, 259, 4,
            82, 263, 3,
            86, 266, 1,
            87, 109, 2,
            89, 267, 3,
            93, 270, 34,
            161, 304, 3,
            166, 307, 5,
            172, 312, 1,
            175, 313, 1,
            178, 314, 2,
            182, 316, 3,
            188, 158, 1,
            189, 155, 1,
            190, 163, 1,
            191, 319, 7,
            200, 326, 1,
            201, 150, 1,
            202, 164, 1,
            203, 169, 1,
            204, 327, 52
        });
    }

    public static EncodingRegistry GetInstance()
    {
        return instance;
    }

    /// <summary>
    /// The standard encoding.
    /// </summary>
    public PredefinedEncoding GetStandardEncoding()
    {
        return standard;
    }

    /// <summary>
    /// The expert encoding.
    /// </summary>
    public PredefinedEncoding GetExpertEncoding()
    {
        return expert;
    }
}
