/// <summary>
/// Glyph names to Unicode characters and back, for the names of the standard Type 1 encoding: each
/// name the standard encoding gives a code is registered with the character that code stands for.
/// </summary>
internal sealed class NameClassifier : KeyLookupBase, ITextSplitter
{
    private static readonly object instanceLock = new object();
    private static NameClassifier instance;

    /// <summary>
    /// Characters of the standard encoding codes above 126, from 0xA1 on; 0 marks a code the
    /// encoding leaves unassigned.
    /// </summary>
    private static readonly int[] upperCodes =
    {
        /* A1 */ 0x00A1, 0x00A2, 0x00A3, 0x2044, 0x00A5, 0x0192, 0x00A7,
        /* A8 */ 0x00A4, 0x0027, 0x201C, 0x00AB, 0x2039, 0x203A, 0xFB01, 0xFB02,
        /* B0 */ 0, 0x2013, 0x2020, 0x2021, 0x00B7, 0, 0x00B6, 0x2022,
        /* B8 */ 0x201A, 0x201E, 0x201D, 0x00BB, 0x2026, 0x2030, 0, 0x00BF,
        /* C0 */ 0, 0x0060, 0x00B4, 0x02C6, 0x02DC, 0x00AF, 0x02D8, 0x02D9,
        /* C8 */ 0x00A8, 0, 0x02DA, 0x00B8, 0, 0x02DD, 0x02DB, 0x02C7,
        /* D0 */ 0x2014, 0, 0, 0, 0, 0, 0, 0,
        /* D8 */ 0, 0, 0, 0, 0, 0, 0, 0,
        /* E0 */ 0, 0x00C6, 0, 0x00AA, 0, 0, 0, 0,
        /* E8 */ 0x0141, 0x00D8, 0x0152, 0x00BA, 0, 0, 0, 0,
        /* F0 */ 0, 0x00E6, 0, 0, 0, 0x0131, 0, 0,
        /* F8 */ 0x0142, 0x00F8, 0x0153, 0x00DF
    };

    private NameClassifier()
    {
        CharacterNameMap names = new CharacterNameMap();
        names.LoadDefaults();
        for (int code = 0; code < 256; code++)
        {
            string name = names[code];
            int character = ToUnicode(code);
            if (name != null && character != 0)
            {
                Register(name, new int[] { character });
            }
        }
    }

    /// <summary>
    /// The character a standard encoding code stands for. Below 127 it is the code itself, but for
    /// the two single quotes, which the encoding gives as typographic quotes.
    /// </summary>
    private static int ToUnicode(int code)
    {
        if (code == 0x27)
        {
            return 0x2019;
        }
        if (code == 0x60)
        {
            return 0x2018;
        }
        if (code < 0x7F)
        {
            return code;
        }
        if (code >= 0xA1 && code - 0xA1 < upperCodes.Length)
        {
            return upperCodes[code - 0xA1];
        }
        return 0;
    }

    /// <summary>
    /// A new table; each char map that needs one builds its own on first use.
    /// </summary>
    public static ITextSplitter CreateDefault()
    {
        return new NameClassifier();
    }

    /// <summary>
    /// The table shared by callers that only read it.
    /// </summary>
    public static NameClassifier GetSharedInstance()
    {
        if (instance == null)
        {
            lock (instanceLock)
            {
                if (instance == null)
                {
                    instance = new NameClassifier();
                }
            }
        }
        return instance;
    }

    /// <summary>
    /// The number of names registered for the character; the exclusive bound of Split(char, int).
    /// </summary>
    public int GetSourceLength(char sourceChar)
    {
        return GetNames(sourceChar).Length;
    }

    public string Split(char sourceChar, int charIndex)
    {
        return GetNames(sourceChar)[charIndex];
    }

    public char Split(string sourceString, int charIndex)
    {
        return (char)GetIds(sourceString)[charIndex];
    }

    /// <summary>
    /// The character of the name, or '\0' for a name the table does not hold.
    /// </summary>
    public char GetReplacement(string sourceStr)
    {
        return (char)GetPrimaryId(sourceStr);
    }
}
