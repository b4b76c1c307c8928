// Stand-in for the string table of the first commit, whose texts stay hidden (shared/STRINGS.md).
// Lookup returns one distinct placeholder per id: an underscore and the id's digits. An id that its
// callers use as a composite format string gets one hole per argument they pass, so formatted
// names stay distinct. kup is the same call under another name.
using System;
using System.Collections.Generic;
using System.Text;

internal static class StringTable
{
    // Ids used as format strings by their callers (string.Format, AppendFormat, WriteFormat),
    // with the number of arguments they pass; read from the call sites once. A format string
    // that a caller joins from two ids gets its hole in the later one (-823203907).
    private static readonly Dictionary<int, int> FormatHoles = new Dictionary<int, int>
    {
        { -823353218, 2 }, { -823351462, 2 }, { -823325720, 1 }, { -823325610, 1 }, { -823324798, 1 },
        { -823324763, 1 }, { -823320543, 1 }, { -823320440, 2 }, { -823320361, 3 }, { -823320232, 4 },
        { -823319870, 1 }, { -823319738, 1 }, { -823317419, 1 }, { -823316997, 2 }, { -823316765, 6 },
        { -823316044, 4 }, { -823315979, 1 }, { -823315352, 2 }, { -823315290, 2 }, { -823315088, 3 },
        { -823314922, 9 }, { -823314802, 1 }, { -823314778, 2 }, { -823314697, 2 }, { -823314648, 1 },
        { -823314615, 2 }, { -823314592, 1 }, { -823314473, 3 }, { -823312773, 1 }, { -823312539, 1 },
        { -823310568, 2 }, { -823310559, 2 }, { -823310542, 1 }, { -823310459, 1 }, { -823310447, 1 },
        { -823310435, 1 }, { -823310394, 1 }, { -823310381, 1 }, { -823310359, 1 }, { -823310347, 1 },
        { -823307983, 1 }, { -823307790, 1 }, { -823306905, 3 }, { -823306494, 2 }, { -823306476, 1 },
        { -823304856, 1 }, { -823299432, 1 }, { -823299387, 1 }, { -823297049, 1 }, { -823279492, 1 },
        { -823279455, 1 }, { -823279093, 1 }, { -823278321, 3 }, { -823278176, 1 }, { -823277964, 1 },
        { -823277914, 1 }, { -823277702, 2 }, { -823277513, 2 }, { -823277448, 2 }, { -823277439, 2 },
        { -823276922, 1 }, { -823276392, 2 }, { -823276374, 2 }, { -823276200, 1 }, { -823275916, 1 },
        { -823273454, 1 }, { -823273272, 1 }, { -823272153, 1 }, { -823272045, 2 }, { -823268248, 2 },
        { -823267842, 3 }, { -823267405, 2 }, { -823264166, 1 }, { -823264160, 1 }, { -823263828, 1 },
        { -823230324, 1 }, { -823228045, 1 }, { -823227475, 1 }, { -823225258, 2 }, { -823225241, 2 },
        { -823222747, 2 }, { -823221030, 1 }, { -823215292, 2 }, { -823215238, 4 },
        { -823205606, 1 }, { -823203991, 1 }, { -823203907, 1 }, { -823203899, 1 }, { -823203853, 1 },
    };

    internal static string Lookup(int id)
    {
        StringBuilder text = new StringBuilder();
        text.Append('_').Append(Math.Abs((long)id));
        int holes;
        if (FormatHoles.TryGetValue(id, out holes))
        {
            for (int i = 0; i < holes; i++)
                text.Append("_{").Append(i).Append('}');
        }
        return text.ToString();
    }

    internal static string kup(int id)
    {
        return Lookup(id);
    }
}
