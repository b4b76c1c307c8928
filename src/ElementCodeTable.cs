/*
 * Maps a fixed set of names to integer codes and classifies codes by bit fields. Names and Codes
 * are parallel arrays of 25 entries, so index i in one matches index i in the other, and both must
 * change together. Bits 0xE000 pick the class (0x2000 or 0x4000), and bits 0xE0 give the structure
 * level. MaskStructure orders structure codes by their low byte with the bottom three bits
 * cleared.
 */
#pragma warning disable 1591

using System;

internal sealed class ElementCodeTable
{
    private ElementCodeTable()
    {
    }

    public static readonly String[] Names =
    {
        StringTable.Lookup(-823313856), StringTable.Lookup(-823313803), StringTable.Lookup(-823313817),
        StringTable.Lookup(-823313896), StringTable.Lookup(-823313906), StringTable.Lookup(-823313860),
        StringTable.Lookup(-823313876), StringTable.Lookup(-823313707), StringTable.Lookup(-823313720),
        StringTable.Lookup(-823313665), StringTable.Lookup(-823313689), StringTable.Lookup(-823313774),
        StringTable.Lookup(-823313739), StringTable.Lookup(-823313757), StringTable.Lookup(-823313577),
        StringTable.Lookup(-823313595), StringTable.Lookup(-823313543), StringTable.Lookup(-823313549),
        StringTable.Lookup(-823313564), StringTable.Lookup(-823313651), StringTable.Lookup(-823313603),
        StringTable.Lookup(-823313610), StringTable.Lookup(-823313627), StringTable.Lookup(-823313442),
        StringTable.Lookup(-823313453)
    };

    public static readonly int[] Codes =
    {
        0, 0x2000, 0x2001, 0x2010, 0x2011, 0x2012, 0x2013, 0x2014, 0x2015, 0x2016, 0x2017,
        0x2018, 0x2019,
        0x4087, 0x4061, 0x405B, 0x4052, 0x4049, 0x4020, 0x4021, 0x401C, 0x4013, 0x400A,
        0x4009, 0x6004
    };

    private static readonly char[] trimChars = new char[] {' ', '\t'};

    public static bool IsSpaceClass(int value)
    {
        return 0x2000 == (value & 0xE000);
    }

    public static bool IsSpaceSeparator(int i)
    {
        // Only space-class codes whose low byte is at least 16 pass; 0x2010 passes, but 0x2001
        // does not.
        return IsSpaceClass(i) && (i & 0xFF) >= 16;
    }

    public static bool IsStructureClass(int i)
    {
        return (i & 0xE000) == 0x4000;
    }

    /// <summary>
    /// Levels come from bits 0xE0: 0x401C gives 0 (level zero), 0x4020 gives 0x20 (level four), and
    /// 0x4087 gives 0x80 (level one).
    /// </summary>
    public static bool IsStructureLevelZero(int i)
    {
        return IsStructureClass(i) && (i & 0xE0) == 0;
    }

    public static bool IsStructureLevelOne(int i)
    {
        return IsStructureClass(i) && (i & 0xE0) == 0x80;
    }

    public static bool IsStructureLevelThree(int i)
    {
        return IsStructureClass(i) && (i & 0xE0) == 0x60;
    }

    public static bool IsStructureLevelTwo(int i)
    {
        return IsStructureClass(i) && (i & 0xE0) == 0x40;
    }

    public static bool IsStructureLevelFour(int i)
    {
        return IsStructureClass(i) && (i & 0xE0) == 0x20;
    }

    /// <summary>
    /// Compares masked values. A non-structure code masks to 0, so it counts as before the 0x4021
    /// marker (mask 0x20) and is never at or after any threshold.
    /// </summary>
    public static bool IsBeforeMarker(int i)
    {
        return MaskStructure(i) < MaskStructure(0x4021);
    }

    public static bool IsAtOrAfterUpper(int i)
    {
        return MaskStructure(i) >= MaskStructure(0x4061);
    }

    public static bool IsAtOrAfterMarker(int i)
    {
        return MaskStructure(i) >= MaskStructure(0x4021);
    }

    public static bool IsAtOrAfterMiddle(int i)
    {
        return MaskStructure(i) >= MaskStructure(0x4049);
    }

    public static bool IsAtOrAfterLower(int i)
    {
        return MaskStructure(i) >= MaskStructure(0x4052);
    }

    public static bool IsAtOrAfterBase(int i)
    {
        return MaskStructure(i) >= MaskStructure(0x405B);
    }


    /// <summary>
    /// Keeps bits 0xF8 of a structure code: 0x4061 becomes 0x60 and 0x405B becomes 0x58. The class
    /// bits are dropped, so thresholds compare low bytes only.
    /// </summary>
    public static int MaskStructure(int c)
    {
        if (!IsStructureClass(c))
            return 0;
        return c & 0xF8;
    }

    /// <summary>
    /// Matching ignores case and any leading or trailing spaces and tabs; a null argument throws
    /// from ToLower.
    /// </summary>
    public static bool IsKnownName(String sMathPuaKey)
    {
        sMathPuaKey = sMathPuaKey.ToLower().Trim(trimChars);
        for (int i = 0; i < Names.Length; i++)
            if (Names[i].ToLower() == sMathPuaKey)
                return true;
        return false;
    }

    /// <summary>
    /// The first matching index wins, and an unknown code throws InvalidOperationException.
    /// </summary>
    public static String CodeToName(int c)
    {
        for (int i = 0; i < Codes.Length; i++)
            if (Codes[i] == c)
                return Names[i];
        throw new InvalidOperationException(StringTable.Lookup(-823313465));
    }

    /// <summary>
    /// Uses the same normalization as IsKnownName. An unknown name throws ArgumentException whose
    /// message includes the normalized name.
    /// </summary>
    public static int NameToCode(String puaCharName)
    {
        puaCharName = puaCharName.ToLower().Trim(trimChars);

        for (int i = 0; i < Names.Length; i++)
            if (Names[i].ToLower() == puaCharName)
                return Codes[i];
        throw new ArgumentException(StringTable.Lookup(-823313434) + puaCharName + StringTable.Lookup(-823313515));
    }
}
