/// <summary>
/// The four-character tags of sfnt tables, each packed big-endian into an int.
/// </summary>
internal static class CodePointIds
{
    /// <summary>
    /// Every tag is exactly four characters; trailing spaces are part of the tag.
    /// </summary>
    public static readonly int Cff = Make('C', 'F', 'F', ' ');
    public static readonly int Cmap = Make('c', 'm', 'a', 'p');
    public static readonly int Cvt = Make('c', 'v', 't', ' ');
    public static readonly int Dsig = Make('D', 'S', 'I', 'G');
    public static readonly int Fpgm = Make('f', 'p', 'g', 'm');
    public static readonly int Gasp = Make('g', 'a', 's', 'p');
    public static readonly int Glyf = Make('g', 'l', 'y', 'f');
    public static readonly int Hdmx = Make('h', 'd', 'm', 'x');
    public static readonly int Head = Make('h', 'e', 'a', 'd');
    public static readonly int Hhea = Make('h', 'h', 'e', 'a');
    public static readonly int Hmtx = Make('h', 'm', 't', 'x');
    public static readonly int Kern = Make('k', 'e', 'r', 'n');
    public static readonly int Loca = Make('l', 'o', 'c', 'a');
    public static readonly int Ltsh = Make('L', 'T', 'S', 'H');
    public static readonly int Maxp = Make('m', 'a', 'x', 'p');
    public static readonly int Name = Make('n', 'a', 'm', 'e');
    public static readonly int Os2 = Make('O', 'S', '/', '2');
    public static readonly int Pclt = Make('P', 'C', 'L', 'T');
    public static readonly int Post = Make('p', 'o', 's', 't');
    public static readonly int Prep = Make('p', 'r', 'e', 'p');
    public static readonly int Vdmx = Make('V', 'D', 'M', 'X');

    /// <summary>
    /// The tag that opens a font collection file.
    /// </summary>
    public static readonly int Ttcf = Make('t', 't', 'c', 'f');

    /// <summary>
    /// The tag held by the first four bytes.
    /// </summary>
    public static int FromBytes(byte[] bytes)
    {
        // Needs at least four bytes. A first byte of 0x80 or more makes the result negative,
        // matching what Make gives for the same characters.
        return (bytes[0] << 24) | (bytes[1] << 16) | (bytes[2] << 8) | bytes[3];
    }

    private static int Make(char a, char b, char c, char d)
    {
        // Each char must be below 256, or its bits spill into the next byte. Example:
        // ('a','b','c','d') gives 0x61626364.
        return (a << 24) | (b << 16) | (c << 8) | d;
    }
}
