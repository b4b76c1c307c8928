/*
 * Reorders the characters of Devanagari or Telugu text cluster by cluster and keeps, for each
 * output character, its source index and a flag value. Shape asks ScriptDetector for the script
 * and hands any other script to ShapedText.FromText unchanged; otherwise it calls Reorder with the
 * matching static ScriptTable. Reorder cuts the string into clusters with FindClusterEnd, which
 * runs the ClusterStates automaton over character classes. A single GlyphBuilder then parks each
 * cluster's marks and vowel signs in slots and appends characters and slots in an order chosen by
 * the table's Flags bits. The builder's text, flags and indices come back together as a
 * ShapedText, and all tables are static and shared.
 */
using System;
using System.Collections.Generic;
using System.Text;

internal sealed partial class ScriptShaper
{
    /// <summary>
    /// Pairs a record name with the mask SelectGlyphs passes to SetFlags on the first glyph record
    /// with that name.
    /// </summary>
    private struct FeatureMap
    {
        public FeatureMap(string a, uint b)
        {
            this.Name = a;
            this.Mask = b;
        }

        public string Name;

        public uint Mask;
    }

    /// <summary>
    /// ScriptCodeCount takes the value 37, one past TeluScriptCode. DetectScript returns it to mean
    /// "no supported script", which sends Shape down the unreordered path.
    /// </summary>
    private enum ScriptCode
    {
        DevaScriptCode = 10,
        TeluScriptCode = 36,
        ScriptCodeCount
    }

    /// <summary>
    /// Returns the shared static array itself, not a copy, so a change made through it is seen by
    /// every later call.
    /// </summary>
    private ulong[] GetFeatureTags()
    {
        return ScriptShaper.FeatureTags;
    }

    /// <summary>
    /// Runs the ClusterStates automaton from index g, using the low 16 bits of each character's
    /// properties as the column. It returns the index of the first character that leads to -1, or i
    /// if none does. Row 0 holds no -1, so the character at g is always accepted and Reorder always
    /// advances. Example: classes 5, 1, 2 move the state 0→3→6→1; row 1 is all -1, so the cluster
    /// ends at g+3.
    /// </summary>
    private int FindClusterEnd(ScriptShaper.ScriptTable a, string b, int g, int i)
    {
        int position = g;
        int state = 0;
        while (position < i)
        {
            uint properties = a.GetProperties(b[position]);
            state = ScriptShaper.ClusterStates[state, (int)(properties & 65535u)];
            if (state < 0)
            {
                break;
            }

            position++;
        }

        return position;
    }

    static ScriptShaper()
    {
    }

    /// <summary>
    /// Walks the string one cluster at a time, sending every cluster through the same GlyphBuilder,
    /// so output positions keep growing while the slots are reset per cluster. When Flags has the
    /// 268435456 bit, a ClusterList sized to the input is created, shared with the builder and
    /// handed back through g; otherwise g receives null.
    /// </summary>
    private ScriptShaper.ShapedText Reorder(string a, ScriptShaper.ScriptCode b, ref ScriptShaper.ClusterList g)
    {
        ScriptShaper.ClusterList clusters = null;
        ScriptShaper.ScriptTable table = this.GetTable(b);
        int length = a.Length;
        if ((table.Flags & 268435456u) != 0u)
        {
            clusters = new ScriptShaper.ClusterList(length);
        }

        ScriptShaper.GlyphBuilder output = new ScriptShaper.GlyphBuilder(clusters, length);
        int end;
        // end is where the next cluster starts. clusterEnd is then pulled back past a trailing
        // vowel sign and a split vowel, which are held in slots rather than copied in place.
        for (int start = 0; start < length; start = end)
        {
            end = this.FindClusterEnd(table, a, start, length);
            int clusterEnd = end;
            output.ResetMarks();
            // A vowel sign closing the cluster leaves the range and goes to SetPostBase, which
            // files it as postVowel or preVowel by its position bits.
            if (table.IsVowelSign(a[clusterEnd - 1]))
            {
                clusterEnd--;
                output.SetPostBase(table, a[clusterEnd], clusterEnd, (ulong)ScriptShaper.MarkFlags[1]);
            }

            // A split vowel just before it, tested only while the range is still non-empty, leaves
            // the range too and goes to SetPreBase as preBase or postBase.
            if (clusterEnd > start && table.IsSplitVowel(a[clusterEnd - 1]))
            {
                clusterEnd--;
                output.SetPreBase(table, a[clusterEnd], clusterEnd, (ulong)ScriptShaper.MarkFlags[1]);
            }

            // Walks backwards from the new end, storing marks in the builder's slots until a
            // non-mark is met or start has been examined. markIndex is left on that non-mark, or
            // on start, and is reused later for the trailing Halant test. CharAt answers '\0' when
            // both removals emptied the range and markIndex is start-1, for example -1.
            int markIndex = clusterEnd - 1;
            while (output.EmitMark(table, this.CharAt(a, markIndex), markIndex, (ulong)ScriptShaper.MarkFlags[1]))
            {
                if (markIndex == start)
                    break;
                markIndex--;
            }

            // The class of the first character, the same low 16 bits FindClusterEnd used, picks
            // the handling. Classes 0, 3 and 13 are copied as they are, and 7 and 12 get a dotted
            // circle U+25CC first. The six classes 1, 2, 8, 9, 10 and 11 are laid out around a
            // dotted circle base, and only 4, 5 and 6 continue to the consonant reordering after
            // the switch.
            switch (table.GetProperties(a[start]) & 65535u)
            {
                case 0u:
                case 3u:
                case 13u:
                    {
                        // Copies the whole range up to end, including characters that were also
                        // stored in slots; those slots are cleared by the next ResetMarks without
                        // being flushed.
                        for (int k = start; k < end; k++)
                        {
                            output.Append(a[k], k, (ulong)ScriptShaper.MarkFlags[1]);
                        }

                        continue;
                    }

                case 7u:
                case 12u:
                    {
                        // Only the first character follows the circle, and both take start as
                        // their source index.
                        output.Append('\u25CC', start, (ulong)ScriptShaper.MarkFlags[1]);
                        output.Append(a[start], start, (ulong)ScriptShaper.MarkFlags[1]);
                        continue;
                    }

                case 1u:
                case 2u:
                case 8u:
                case 9u:
                case 10u:
                case 11u:
                    {
                        // The dotted circle stands in for a base: the pre mark goes before it,
                        // then the below mark, pre vowel and above mark after it. Every Flush
                        // appends nothing for an empty slot. For the Telugu table (Flags
                        // 2147483651: the 2147483648 bit, not 1073741824) the tail is post mark,
                        // initial mark, pre-base, post vowel, post base; the Devanagari table sets
                        // neither bit and gives that same order.
                        output.FlushPreMark();
                        output.Append('\u25CC', start, (ulong)ScriptShaper.MarkFlags[1]);
                        output.FlushBelowMark();
                        output.FlushPreVowel();
                        output.FlushAboveMark();
                        if ((table.Flags & 2147483648u) != 0u)
                        {
                            output.FlushPostMark();
                        }

                        if ((table.Flags & 1073741824u) != 0u)
                        {
                            output.FlushPreBase();
                            output.FlushPostVowel();
                        }

                        if ((table.Flags & 2147483648u) == 0u)
                        {
                            output.FlushPostMark();
                        }

                        output.FlushInitial();
                        if ((table.Flags & 1073741824u) == 0u)
                        {
                            output.FlushPreBase();
                            output.FlushPostVowel();
                        }

                        output.FlushPostBase();
                        continue;
                    }

                case 4u:
                case 5u:
                case 6u:
                    break;
                default:
                    {
                        continue;
                    }
            }

            // clusterLength counts only what remains after the vowel removals. baseIndex starts on
            // the last remaining character, and consonantStart marks where the base search may
            // begin.
            uint clusterLength = (uint)(clusterEnd - start);
            int baseIndex = clusterEnd - 1;
            int consonantStart = start;
            // A cluster of more than two characters that opens with Ra and Halant keeps that pair
            // out of the base search by starting at start+2. Devanagari's Flags 536903679 sets the
            // 536870912 bit; under it, a zero width joiner U+200D in third place is skipped as
            // well (start+3) if more follows. A cluster of exactly Ra, Halant, joiner falls back
            // to start and gets no prefix handling.
            if (clusterLength > 2u && table.IsRa(a[start]) && table.IsHalant(a[start + 1]))
            {
                consonantStart += 2;
                if ((table.Flags & 536870912u) != 0u && a[consonantStart] == '\u200d')
                {
                    if (clusterLength > 3u)
                    {
                        consonantStart++;
                    }
                    else
                    {
                        consonantStart -= 2;
                    }
                }
            }

            // Moves baseIndex left to the last consonant, stopping at consonantStart even when
            // that character is not a consonant.
            while (baseIndex > consonantStart && !table.IsConsonant(a[baseIndex]))
            {
                baseIndex--;
            }

            int scan = baseIndex;
            // postBaseIndex starts just after the last consonant. If a Nukta there is the string's
            // final character, postBaseIndex is clamped to length-1 rather than set to length.
            int postBaseIndex = baseIndex + 1;
            // The Nukta test below checks the index against the length, so it cannot read past the
            // end of the string.

            int postBaseLimit = (int)(table.Flags & 65535u);
            bool hasBelowForm = false;
            bool sawBelowBase = false;
            if (postBaseIndex < length && table.IsNukta(a[postBaseIndex]))
            {
                postBaseIndex++;
                if (postBaseIndex == length)
                {
                    postBaseIndex = length - 1;
                }
            }

            // Scans left to find the real base. A consonant is passed over only while the limit
            // from the low 16 bits of Flags lasts (3 for Telugu, 32767 for Devanagari), no
            // below-form consonant was just passed, a Halant precedes it, and it can take a post
            // form. Example with no Ra prefix: C1 Halant C2 Halant C3, where C2 and C3 can take
            // post forms without below forms, drops the limit 3→2→1 and ends with scan on C1.
            while (scan > consonantStart)
            {
                uint properties = table.GetProperties(a[scan]);
                if (ScriptShaper.ScriptTable.IsConsonant(properties))
                {
                    if ((postBaseLimit == 0 | hasBelowForm) || (scan > consonantStart && !table.IsHalant(a[scan - 1])) || !ScriptShaper.ScriptTable.CanFormPost(properties))
                        break;
                    hasBelowForm = ScriptShaper.ScriptTable.HasBelowForm(properties);
                    // A post-base consonant moves postBaseIndex to itself, but after a below-base
                    // consonant has been passed it ends the scan instead.
                    if (ScriptShaper.ScriptTable.IsPostBaseConsonant(properties))
                    {
                        if (sawBelowBase)
                            break;
                        postBaseIndex = scan;
                    }
                    else if (ScriptShaper.ScriptTable.IsBelowBaseConsonant(properties))
                    {
                        sawBelowBase = true;
                    }

                    postBaseLimit--;
                }

                scan--;
            }

            // Consonant clusters start with the pre mark, whose output position FlushPreMark
            // records for EmitEnd.
            output.FlushPreMark();
            // A Ra, Halant, joiner prefix is emitted first, in order, with MarkFlags[2].
            if (consonantStart == start + 3)
            {
                output.Append(a[start], start, (ulong)ScriptShaper.MarkFlags[2]);
                output.Append(a[start + 1], start + 1, (ulong)ScriptShaper.MarkFlags[2]);
                output.Append(a[start + 2], start + 2, (ulong)ScriptShaper.MarkFlags[2]);
            }

            // Consonants before the base come out in order: the first with MarkFlags[2], the rest
            // with MarkFlags[1]. A below-form consonant gets MarkFlags[4] when the previous
            // consonant also had one, or when it is the first consonant, since previousBelowForm
            // starts true. A Nukta followed by zero width non-joiner U+200C also gets
            // MarkFlags[4]; reading a[k+1] stays in range because k < scan.
            bool previousBelowForm = true;
            for (int k = consonantStart; k < scan; k++)
            {
                char c = a[k];
                ulong flags = (k == consonantStart) ? ScriptShaper.MarkFlags[2] : ScriptShaper.MarkFlags[1];
                uint charProperties = table.GetProperties(c);
                if (ScriptShaper.ScriptTable.IsConsonant(charProperties))
                {
                    if (ScriptShaper.ScriptTable.HasBelowForm(charProperties) & previousBelowForm)
                    {
                        flags = ScriptShaper.MarkFlags[4];
                    }

                    previousBelowForm = ScriptShaper.ScriptTable.HasBelowForm(charProperties);
                }
                else if (ScriptShaper.ScriptTable.IsNukta(charProperties) && a[k + 1] == '\u200c')
                {
                    flags = ScriptShaper.MarkFlags[4];
                }

                output.Append(c, k, flags);
            }

            // afterBase ends the base group, which holds the base and an optional Nukta. Only when
            // no consonant after the base was passed over (scan == baseIndex) does it also take a
            // Halant and an optional U+200C.
            int afterBase = scan + 1;
            if (afterBase < clusterEnd && table.IsNukta(a[afterBase]))
            {
                afterBase++;
            }

            if (scan == baseIndex && afterBase < clusterEnd && table.IsHalant(a[afterBase]))
            {
                afterBase++;
                if (afterBase < clusterEnd && a[afterBase] == '\u200c')
                {
                    afterBase++;
                }
            }

            // Reports the current output length and the pre mark's output position to the
            // ClusterList just before the base is appended. Nothing is reported without a list or
            // a flushed pre mark.
            output.EmitEnd();
            // The base group is appended with MarkFlags[4].
            for (int k = scan; k < afterBase; k++)
            {
                output.Append(a[k], k, (ulong)ScriptShaper.MarkFlags[4]);
            }

            // With the 2147483648 bit (Telugu), the below mark, pre vowel, above mark and post
            // mark follow the base group directly; without it they come after the passed
            // consonants.
            if ((table.Flags & 2147483648u) != 0u)
            {
                output.FlushBelowMark();
                output.FlushPreVowel();
                output.FlushAboveMark();
                output.FlushPostMark();
            }

            // When consonants after the real base were passed over, those from afterBase+1 up to
            // postBaseIndex come out next. If no post-base consonant moved postBaseIndex, this
            // covers all of them, and the character at afterBase is then moved behind them.
            if (scan != baseIndex)
            {
                for (int k = afterBase + 1; k < postBaseIndex; k++)
                {
                    output.Append(a[k], k, (ulong)ScriptShaper.MarkFlags[1]);
                }

                if (postBaseIndex > baseIndex)
                {
                    output.Append(a[afterBase], afterBase, (ulong)ScriptShaper.MarkFlags[1]);
                }
            }

            // Without the 2147483648 bit (Devanagari), the below mark, pre vowel and above mark go
            // here; the post mark follows further down.
            if ((table.Flags & 2147483648u) == 0u)
            {
                output.FlushBelowMark();
                output.FlushPreVowel();
                output.FlushAboveMark();
            }

            // With the 1073741824 bit, the skipped Ra and Halant pair plus the pre-base and
            // post-vowel slots would precede the post-base consonants. Neither table built here
            // sets that bit, so both take the later branch.
            if ((table.Flags & 1073741824u) != 0u)
            {
                if (consonantStart == start + 2)
                {
                    output.Append(a[start], start, (ulong)ScriptShaper.MarkFlags[0]);
                    output.Append(a[start + 1], start + 1, (ulong)ScriptShaper.MarkFlags[0]);
                }

                output.FlushPreBase();
                output.FlushPostVowel();
            }

            // When a post-base consonant was found, it and every consonant up to baseIndex come
            // out with MarkFlags[3], followed by the character at afterBase.
            if (scan != baseIndex)
            {
                if (postBaseIndex <= baseIndex)
                {
                    for (int k = postBaseIndex; k <= baseIndex; k++)
                    {
                        output.Append(a[k], k, (ulong)ScriptShaper.MarkFlags[3]);
                    }

                    output.Append(a[afterBase], afterBase, (ulong)ScriptShaper.MarkFlags[1]);
                }

                // A Halant at markIndex, the character that ended the mark walk, is appended with
                // MarkFlags[4] when it lies after the last consonant. markIndex > baseIndex keeps
                // that index inside the cluster.
                if (baseIndex < markIndex && table.IsHalant(a[markIndex]))
                {
                    output.Append(a[markIndex], markIndex, (ulong)ScriptShaper.MarkFlags[4]);
                }
            }

            if ((table.Flags & 2147483648u) == 0u)
            {
                output.FlushPostMark();
            }

            output.FlushInitial();
            // Without the 1073741824 bit, the skipped Ra and Halant pair is placed after the
            // initial mark, behind the whole consonant group, with MarkFlags[0]; the pre-base and
            // post-vowel slots follow it.
            if ((table.Flags & 1073741824u) == 0u)
            {
                if (consonantStart == start + 2)
                {
                    output.Append(a[start], start, (ulong)ScriptShaper.MarkFlags[0]);
                    output.Append(a[start + 1], start + 1, (ulong)ScriptShaper.MarkFlags[0]);
                }

                output.FlushPreBase();
                output.FlushPostVowel();
            }

            // The post-base slot from SetPreBase is the last output of every consonant cluster.
            output.FlushPostBase();
        }

        g = clusters;
        // Text, flags and indices are passed as the builder holds them: entry p of flags and
        // indices belongs to output character p. Entries past the text length keep the -1 and 0
        // the builder was pre-filled with.
        return new ScriptShaper.ShapedText(output.GetText(), output.GetFlags(), output.GetIndices());
    }

    /// <summary>
    /// Maps the two supported codes to their static tables and throws ScriptException, with the
    /// code in the message, for any other value including ScriptCodeCount.
    /// </summary>
    private ScriptShaper.ScriptTable GetTable(ScriptShaper.ScriptCode a)
    {
        if (a == ScriptShaper.ScriptCode.DevaScriptCode)
        {
            return ScriptShaper.DevanagariTable;
        }

        if (a != ScriptShaper.ScriptCode.TeluScriptCode)
        {
            throw new ScriptException(string.Format(StringTable.Lookup(-823279455), a));
        }

        return ScriptShaper.TeluguTable;
    }

    /// <summary>
    /// Asks the script's table for its class count; an unsupported code throws ScriptException from
    /// GetTable first.
    /// </summary>
    private int GetClassCount(ScriptShaper.ScriptCode a)
    {
        ScriptShaper.ScriptTable table = this.GetTable(a);
        if (table == null)
        {
            return 1;
        }

        return table.GetClassCount();
    }

    /// <summary>
    /// Visits features in array order and, for each, takes the first glyph index whose record name
    /// matches, then applies that feature's mask to the record. The result lists indices in feature
    /// order, so two features matching one record put its index in twice.
    /// </summary>
    private static ushort[] SelectGlyphs(ScriptShaper.FeatureMap[] a, GlyphSet b, RecordTable g)
    {
        List<ushort> list = new List<ushort>(a.Length);
        foreach (ScriptShaper.FeatureMap feature in a)
        {
            foreach (ushort index in b.GetGlyphIndices())
            {
                GlyphIndexTable glyphTable = g[(int)index];
                // string.Compare without options compares case-sensitively under the current
                // culture.
                if (string.Compare(glyphTable.RecordName(), feature.Name) == 0)
                {
                    list.Add(index);
                    glyphTable.SetFlags(feature.Mask);
                    break;
                }
            }
        }

        // When no feature matched any record, every glyph index of the set is returned instead of
        // an empty array.
        if (list.Count == 0)
        {
            return b.GetGlyphIndices();
        }

        return list.ToArray();
    }

    /// <summary>
    /// Returns the glyph set's indices as they are; the layout state, script and record table have
    /// no effect on the result.
    /// </summary>
    internal static ushort[] GetGlyphs(LayoutState a, ScriptDetector.Script b, GlyphSet g, RecordTable i)
    {
        return g.GetGlyphIndices();
    }

    /// <summary>
    /// Unknown and every script other than Devanagari and Telugu map to ScriptCodeCount.
    /// </summary>
    private ScriptShaper.ScriptCode DetectScript(string a, FontFile2 b)
    {
        ScriptDetector.Script script = ScriptDetector.Detect(b, a);
        if (script == ScriptDetector.Script.Unknown)
        {
            return ScriptShaper.ScriptCode.ScriptCodeCount;
        }

        switch (script)
        {
            case ScriptDetector.Script.Devanagari:
                {
                    return ScriptShaper.ScriptCode.DevaScriptCode;
                }

            case ScriptDetector.Script.Telugu:
                {
                    return ScriptShaper.ScriptCode.TeluScriptCode;
                }

            default:
                {
                    return ScriptShaper.ScriptCode.ScriptCodeCount;
                }
        }
    }

    /// <summary>
    /// Answers '\0' for any index outside the string, including -1, so the backward mark walk can
    /// probe one place before start without an exception.
    /// </summary>
    private char CharAt(string a, int b)
    {
        if (b < 0 || b > a.Length - 1)
        {
            return '\0';
        }

        return a[b];
    }

    /// <summary>
    /// The cluster list Reorder fills in is not kept; only the ShapedText is returned.
    /// </summary>
    internal ScriptShaper.ShapedText Shape(string a, FontFile2 b)
    {
        ScriptShaper.ClusterList clusters = null;
        ScriptShaper.ScriptCode value = this.DetectScript(a, b);
        if (value == ScriptShaper.ScriptCode.ScriptCodeCount)
        {
            return ScriptShaper.ShapedText.FromText(a);
        }

        return this.Reorder(a, value, ref clusters);
    }

    /// <summary>
    /// Its entry count fixes the Devanagari table's range through the ScriptTable constructor.
    /// </summary>
    private static readonly long[] DevanagariClasses = new long[]
    {
        0L,
        1048577L,
        1048577L,
        1L,
        3L,
        3L,
        3L,
        3L,
        3L,
        3L,
        3L,
        3L,
        3L,
        3L,
        3L,
        3L,
        3L,
        3L,
        3L,
        3L,
        3L,
        2147483653L,
        2147483653L,
        2147483653L,
        2147483653L,
        2147483653L,
        2147483653L,
        2147483653L,
        2147483653L,
        2147483653L,
        2147483653L,
        2147483653L,
        2147483653L,
        2147483653L,
        2147483653L,
        2147483653L,
        2147483653L,
        2147483653L,
        2147483653L,
        2147483653L,
        2147483653L,
        2147483654L,
        2147483653L,
        2147483653L,
        2147483653L,
        2147483653L,
        2147483653L,
        2147483653L,
        4026531845L,
        2147483654L,
        2147483653L,
        2147483653L,
        2147483654L,
        2147483653L,
        2147483653L,
        2147483653L,
        2147483653L,
        2147483653L,
        0L,
        0L,
        7L,
        0L,
        8L,
        3145736L,
        8L,
        2097160L,
        2097160L,
        2097160L,
        2097160L,
        1048584L,
        1048584L,
        1048584L,
        1048584L,
        8L,
        8L,
        8L,
        8L,
        12L,
        0L,
        0L,
        0L,
        1048578L,
        2097154L,
        1048578L,
        1048578L,
        0L,
        0L,
        0L,
        2147483654L,
        2147483654L,
        2147483654L,
        2147483654L,
        2147483654L,
        2147483654L,
        2147483654L,
        2147483654L,
        3L,
        3L,
        2097160L,
        2097160L,
        0L,
        0L,
        0L,
        0L,
        0L,
        0L,
        0L,
        0L,
        0L,
        0L,
        0L,
        0L,
        0L
    };

    /// <summary>
    /// Its 113 entries give the Telugu table the range 3072 through 3072 + 113 - 1 = 3184.
    /// </summary>
    private static readonly long[] TeluguClasses = new long[]
    {
        0L,
        1L,
        1L,
        1L,
        0L,
        3L,
        3L,
        3L,
        3L,
        3L,
        3L,
        3L,
        3L,
        0L,
        3L,
        3L,
        3L,
        0L,
        3L,
        3L,
        3L,
        2415919109L,
        2415919109L,
        2415919109L,
        2415919109L,
        2415919109L,
        2415919109L,
        2415919109L,
        2415919109L,
        2415919109L,
        2415919109L,
        2415919109L,
        2415919109L,
        2415919109L,
        2415919109L,
        2415919109L,
        2415919109L,
        2415919109L,
        2415919109L,
        2415919109L,
        2415919109L,
        0L,
        2415919109L,
        2415919109L,
        2415919109L,
        2415919109L,
        2415919109L,
        2415919109L,
        2415919109L,
        2147483653L,
        2415919109L,
        2415919109L,
        0L,
        2415919109L,
        2415919109L,
        2415919109L,
        2415919109L,
        2415919109L,
        0L,
        0L,
        0L,
        0L,
        1048584L,
        1048584L,
        1048584L,
        8L,
        8L,
        8L,
        8L,
        0L,
        1048585L,
        1048584L,
        65544L,
        0L,
        1048584L,
        1048584L,
        1048584L,
        12L,
        0L,
        0L,
        0L,
        0L,
        0L,
        0L,
        0L,
        1048584L,
        67108874L,
        0L,
        0L,
        0L,
        0L,
        0L,
        0L,
        0L,
        0L,
        0L,
        3L,
        3L,
        0L,
        0L,
        0L,
        0L,
        0L,
        0L,
        0L,
        0L,
        0L,
        0L,
        0L,
        0L,
        0L,
        0L,
        0L
    };

    /// <summary>
    /// One row of two code values ended by 0. EmitMark's loop over decomposed parts likewise stops
    /// at the first 0 or after three parts.
    /// </summary>
    private static readonly uint[][] TeluguSplits = new uint[][]
    {
        new uint[]
        {
            3142u,
            3158u,
            0u
        }
    };

    /// <summary>
    /// Arguments are first code, class count, flags, value array and extras. Flags 536903679 is
    /// 536870912 plus 32767, so it sets the joiner bit and gives a post-base limit of 32767; it
    /// sets none of the 268435456, 1073741824 or 2147483648 bits.
    /// </summary>
    private static readonly ScriptShaper.ScriptTable DevanagariTable = new ScriptShaper.ScriptTable(2304u, 2, 536903679u, ScriptShaper.DevanagariClasses, null);

    /// <summary>
    /// Flags 2147483651 is 2147483648 plus 3, so it sets only the 2147483648 order bit and gives a
    /// post-base limit of 3; TeluguSplits becomes Extras.
    /// </summary>
    private static readonly ScriptShaper.ScriptTable TeluguTable = new ScriptShaper.ScriptTable(3072u, 3, 2147483651u, ScriptShaper.TeluguClasses, ScriptShaper.TeluguSplits);

    /// <summary>
    /// Sixteen values, the last 0; GetFeatureTags hands out this array.
    /// </summary>
    private static readonly ulong[] FeatureTags = new ulong[]
    {
        1853188980ul,
        1634429038ul,
        1919969382ul,
        1651275622ul,
        1751215206ul,
        1886614630ul,
        1986098293ul,
        1886545267ul,
        1651275635ul,
        1633842803ul,
        1886614643ul,
        1751215214ul,
        1651275629ul,
        1633842797ul,
        1684632436ul,
        0ul
    };

    /// <summary>
    /// Five flag values passed by index with each appended character. The wider ulong they travel
    /// as is cut back to uint in Append.
    /// </summary>
    private static readonly uint[] MarkFlags = new uint[]
    {
        49152u,
        49156u,
        49164u,
        49180u,
        49212u
    };

    /// <summary>
    /// Holds the same sixteen values as FeatureTags, with the first two moved behind the following
    /// four.
    /// </summary>
    private static readonly ulong[] AlternateFeatureTags = new ulong[]
    {
        1919969382ul,
        1651275622ul,
        1751215206ul,
        1886614630ul,
        1853188980ul,
        1634429038ul,
        1986098293ul,
        1886545267ul,
        1651275635ul,
        1633842803ul,
        1886614643ul,
        1751215214ul,
        1651275629ul,
        1633842797ul,
        1684632436ul,
        0ul
    };

    /// <summary>
    /// Transition table of 11 states by 14 classes: the row is the current state, the column the
    /// character's class, and -1 ends the cluster before that character. A class 0 character leads
    /// from state 0 to state 1, whose row is all -1, so it always forms a cluster by itself.
    /// </summary>
    private static readonly int[,] ClusterStates = new int[,]
    {
        {
            1,
            1,
            1,
            5,
            8,
            3,
            2,
            1,
            5,
            9,
            5,
            1,
            1,
            1
        },
        {
            -1,
            -1,
            -1,
            -1,
            -1,
            -1,
            -1,
            -1,
            -1,
            -1,
            -1,
            -1,
            -1,
            -1
        },
        {
            -1,
            6,
            1,
            -1,
            -1,
            -1,
            -1,
            -1,
            5,
            9,
            5,
            5,
            4,
            -1
        },
        {
            -1,
            6,
            1,
            -1,
            -1,
            -1,
            -1,
            2,
            5,
            9,
            5,
            5,
            4,
            -1
        },
        {
            -1,
            -1,
            -1,
            -1,
            -1,
            3,
            2,
            -1,
            -1,
            -1,
            -1,
            -1,
            -1,
            7
        },
        {
            -1,
            6,
            1,
            -1,
            -1,
            -1,
            -1,
            -1,
            -1,
            -1,
            -1,
            -1,
            -1,
            -1
        },
        {
            -1,
            -1,
            1,
            -1,
            -1,
            -1,
            -1,
            -1,
            -1,
            -1,
            -1,
            -1,
            -1,
            -1
        },
        {
            -1,
            -1,
            -1,
            -1,
            -1,
            3,
            2,
            -1,
            -1,
            -1,
            -1,
            -1,
            -1,
            -1
        },
        {
            -1,
            6,
            1,
            -1,
            -1,
            -1,
            -1,
            -1,
            -1,
            -1,
            -1,
            -1,
            4,
            -1
        },
        {
            -1,
            6,
            1,
            -1,
            -1,
            -1,
            -1,
            -1,
            -1,
            -1,
            10,
            5,
            -1,
            -1
        },
        {
            -1,
            6,
            1,
            -1,
            -1,
            -1,
            -1,
            -1,
            -1,
            -1,
            -1,
            5,
            -1,
            -1
        }
    };

    /// <summary>
    /// Fifteen name and mask pairs in the order SelectGlyphs checks them. Four use 65535 as the
    /// mask, and the other eleven use single bits from 1 to 2048.
    /// </summary>
    private static ScriptShaper.FeatureMap[] Features =
    {
        new ScriptShaper.FeatureMap(
            StringTable.Lookup(-823279606),
            65535u),
        new ScriptShaper.FeatureMap(
            StringTable.Lookup(-823279553),
            1u),
        new ScriptShaper.FeatureMap(
            StringTable.Lookup(-823279568),
            2u),
        new ScriptShaper.FeatureMap(
            StringTable.Lookup(-823279579),
            4u),
        new ScriptShaper.FeatureMap(
            StringTable.Lookup(-823279394),
            65535u),
        new ScriptShaper.FeatureMap(
            StringTable.Lookup(-823279405),
            8u),
        new ScriptShaper.FeatureMap(
            StringTable.Lookup(-823279420),
            16u),
        new ScriptShaper.FeatureMap(
            StringTable.Lookup(-823279367),
            64u),
        new ScriptShaper.FeatureMap(
            StringTable.Lookup(-823279374),
            65535u),
        new ScriptShaper.FeatureMap(
            StringTable.Lookup(-823279385),
            128u),
        new ScriptShaper.FeatureMap(
            StringTable.Lookup(-823279464),
            512u),
        new ScriptShaper.FeatureMap(
            StringTable.Lookup(-823279475),
            256u),
        new ScriptShaper.FeatureMap(
            StringTable.Lookup(-823279482),
            1024u),
        new ScriptShaper.FeatureMap(
            StringTable.Lookup(-823279429),
            2048u),
        new ScriptShaper.FeatureMap(
            StringTable.Lookup(-823279444),
            65535u)
    };

    /// <summary>
    /// Accumulates Reorder's output for the whole string: the text plus, per output position, a
    /// source index and flags. Between clusters it holds at most one character per mark slot (pre,
    /// below, above, post, initial), per base slot and per vowel slot. '\0' marks an empty slot, so
    /// the Flush methods can be called unconditionally.
    /// </summary>
    private sealed class GlyphBuilder
    {
        public GlyphBuilder(ScriptShaper.ClusterList a, int b)
        {
            this.clusters = a;
            this.length = 0;
            this.preMark = '\0';
            this.preMarkIndex = 0;
            this.belowMark = '\0';
            this.belowMarkIndex = 0;
            this.aboveMark = '\0';
            this.aboveMarkIndex = 0;
            this.postMark = '\0';
            this.postMarkIndex = 0;
            this.initialMark = '\0';
            this.initialMarkIndex = 0;
            this.markFlags = 0ul;
            this.preMarkPosition = -1;
            this.baseIndex = 0;
            this.baseFlags = 0ul;
            this.postVowel = '\0';
            this.preVowel = '\0';
            this.vowelIndex = 0;
            this.vowelFlags = 0ul;
            // indices and flags begin with one entry per input character, -1 and 0, before any
            // output exists. Append overwrites them by output position and extends them when
            // output outgrows input, as a dotted circle insertion can cause.
            for (int k = 0; k < b; k++)
            {
                this.indices.Add(-1);
                this.flags.Add(0u);
            }
        }

        /// <summary>
        /// Writes an index by output position, padding with -1 when the list is too short. Example:
        /// with Count 3 and a = 5, 5 + 1 - 3 = 3 entries are added, giving Count 6, and entry 5 is
        /// set.
        /// </summary>
        private void SetIndex(int a, int b)
        {
            if (a < 0)
            {
                throw new ArgumentOutOfRangeException(string.Format(StringTable.Lookup(-823279492), (object)a));
            }

            if (a > this.indices.Count - 1)
            {
                for (int missing = a + 1 - (this.indices.Count), k = 0; k < missing; k++)
                {
                    this.indices.Add(-1);
                }
            }

            this.indices[a] = b;
        }

        /// <summary>
        /// Same growth rule as SetIndex, padding with 0; since Append calls both for the same
        /// position, the two lists stay equal in length.
        /// </summary>
        private void SetFlag(int a, uint b)
        {
            if (a < 0)
            {
                throw new ArgumentOutOfRangeException(string.Format(StringTable.Lookup(-823279492), (object)a));
            }

            if (a > this.flags.Count - 1)
            {
                for (int missing = a + 1 - (this.flags.Count), k = 0; k < missing; k++)
                {
                    this.flags.Add(0u);
                }
            }

            this.flags[a] = b;
        }

        /// <summary>
        /// Cuts indices and flags back to the text length when they are longer. For example, 10
        /// input characters shaped into 8 output characters leave 2 pre-filled entries to remove
        /// from each list.
        /// </summary>
        public void TrimOutput()
        {
            if (this.text.Length < this.indices.Count)
            {
                this.indices.RemoveRange(this.text.Length, this.indices.Count - this.text.Length);
                this.flags.RemoveRange(this.text.Length, this.flags.Count - this.text.Length);
            }
        }

        /// <summary>
        /// Files one mark: the initial-mark test comes first, then the two bits masked by 3145728
        /// choose post (0), above (1048576), below (2097152) or pre (3145728). A slot holds one
        /// mark, so of two marks for the same slot found by the backward walk, the one nearer the
        /// cluster start, stored last, is kept.
        /// </summary>
        private void StoreMark(char a, int b, uint g)
        {
            if (ScriptShaper.ScriptTable.IsInitialMark(g))
            {
                this.initialMark = a;
                this.initialMarkIndex = b;
                return;
            }

            switch (g & 3145728u)
            {
                case 0u:
                    {
                        this.postMark = a;
                        this.postMarkIndex = b;
                        break;
                    }

                case 1048576u:
                    {
                        this.aboveMark = a;
                        this.aboveMarkIndex = b;
                        break;
                    }

                case 2097152u:
                    {
                        this.belowMark = a;
                        this.belowMarkIndex = b;
                        break;
                    }

                case 3145728u:
                    {
                        this.preMark = a;
                        this.preMarkIndex = b;
                        break;
                    }
            }
        }

        /// <summary>
        /// Empties every mark, base and vowel slot and resets the pre-mark position for a new
        /// cluster. Slot indices and flags are left as they are, since flushing tests only the
        /// character.
        /// </summary>
        public void ResetMarks()
        {
            this.initialMark = (this.preMark = (this.belowMark = (this.aboveMark = (this.postMark = '\0'))));
            this.preMarkPosition = -1;
            this.postBase = (this.preBase = '\0');
            this.preVowel = (this.postVowel = '\0');
        }

        /// <summary>
        /// Always records i as the flags later mark flushes use, then reports whether b is a mark.
        /// A split mark is stored as its decomposed parts, at most three and stopping at a 0 part,
        /// each filed by its own properties but under b's source index g.
        /// </summary>
        public bool EmitMark(ScriptShaper.ScriptTable a, char b, int g, ulong i)
        {
            uint properties = a.GetProperties(b);
            this.markFlags = i;
            if (ScriptShaper.ScriptTable.IsMark(properties))
            {
                if (ScriptShaper.ScriptTable.IsSplitMark(properties))
                {
                    uint[] parts = a.GetDecomposition(properties);
                    for (int j = 0; j < 3; j++)
                    {
                        if (parts[j] == 0u)
                            break;
                        char part = (char)parts[j];
                        uint partProperties = a.GetProperties(part);
                        this.StoreMark(part, g, partProperties);
                    }
                }
                else
                {
                    this.StoreMark(b, g, properties);
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Records g and i for both base slots even when b is not a split vowel. Only a split vowel
        /// with position bits 0 or 1048576 is stored, as postBase or preBase respectively.
        /// </summary>
        public void SetPreBase(ScriptShaper.ScriptTable a, char b, int g, ulong i)
        {
            uint properties = a.GetProperties(b);
            this.baseIndex = g;
            this.baseFlags = i;
            if (ScriptShaper.ScriptTable.IsSplitVowelClass(properties))
            {
                if ((properties & 3145728u) == 0u)
                {
                    this.postBase = b;
                }
                else if ((properties & 3145728u) == 1048576u)
                {
                    this.preBase = b;
                }
            }
        }

        /// <summary>
        /// Records the vowel source index and flags, then stores a vowel sign by position bits:
        /// 1048576 into postVowel, 2097152 into preVowel. Other positions store nothing.
        /// </summary>
        public void SetPostBase(ScriptShaper.ScriptTable a, char b, int g, ulong i)
        {
            uint properties = a.GetProperties(b);
            this.vowelIndex = g;
            this.vowelFlags = i;
            if (!ScriptShaper.ScriptTable.IsVowelSign(properties))
            {
                return;
            }

            switch (properties & 3145728u)
            {
                case 1048576u:
                    {
                        this.postVowel = b;
                        break;
                    }

                case 2097152u:
                    {
                        this.preVowel = b;
                        break;
                    }
            }
        }

        /// <summary>
        /// The call must come after FlushPreMark for the same cluster, since preMarkPosition is set
        /// there and cleared by ResetMarks.
        /// </summary>
        public void EmitEnd()
        {
            if (this.clusters != null && this.preMarkPosition >= 0)
            {
                this.clusters.AddSpan(this.length, this.preMarkPosition);
            }
        }

        /// <summary>
        /// Records the output position where the pre mark lands so EmitEnd can report it; with no
        /// stored pre mark the position stays at -1.
        /// </summary>
        public void FlushPreMark()
        {
            if (this.preMark != '\0')
            {
                this.preMarkPosition = this.length;
                this.Append(this.preMark, this.preMarkIndex, this.markFlags);
            }
        }

        /// <summary>
        /// Mark slots are appended with markFlags, the value from the most recent EmitMark call,
        /// not one saved when the mark was stored.
        /// </summary>
        public void FlushBelowMark()
        {
            if (this.belowMark != '\0')
            {
                this.Append(this.belowMark, this.belowMarkIndex, this.markFlags);
            }
        }

        public void FlushAboveMark()
        {
            if (this.aboveMark != '\0')
            {
                this.Append(this.aboveMark, this.aboveMarkIndex, this.markFlags);
            }
        }

        public void FlushPostMark()
        {
            if (this.postMark != '\0')
            {
                this.Append(this.postMark, this.postMarkIndex, this.markFlags);
            }
        }

        public void FlushInitial()
        {
            if (this.initialMark != '\0')
            {
                this.Append(this.initialMark, this.initialMarkIndex, this.markFlags);
            }
        }

        /// <summary>
        /// Both base slots share baseIndex and baseFlags from SetPreBase, and both vowel slots
        /// share vowelIndex and vowelFlags from SetPostBase.
        /// </summary>
        public void FlushPreBase()
        {
            if (this.preBase != '\0')
            {
                this.Append(this.preBase, this.baseIndex, this.baseFlags);
            }
        }

        public void FlushPostBase()
        {
            if (this.postBase != '\0')
            {
                this.Append(this.postBase, this.baseIndex, this.baseFlags);
            }
        }

        public void FlushPostVowel()
        {
            if (this.postVowel != '\0')
            {
                this.Append(this.postVowel, this.vowelIndex, this.vowelFlags);
            }
        }

        public void FlushPreVowel()
        {
            if (this.preVowel != '\0')
            {
                this.Append(this.preVowel, this.vowelIndex, this.vowelFlags);
            }
        }

        /// <summary>
        /// Appends one output character and records, at its output position, the source index b and
        /// the low 32 bits of g. length and text.Length rise together, so they stay equal.
        /// </summary>
        public void Append(char a, int b, ulong g)
        {
            this.text.Append(a);
            this.SetIndex(this.length, b);
            this.SetFlag(this.length, (uint)g);
            this.length++;
        }

        public int GetLength()
        {
            return this.length;
        }

        /// <summary>
        /// Returns the live list, not a copy; the ShapedText built by Reorder holds this same list,
        /// as GetIndices' list is shared too.
        /// </summary>
        public List<uint> GetFlags()
        {
            return this.flags;
        }

        public List<int> GetIndices()
        {
            return this.indices;
        }

        public string GetText()
        {
            return this.text.ToString();
        }

        private int length;

        private StringBuilder text = new StringBuilder();

        private char preMark;

        private int preMarkIndex;

        private char belowMark;

        private int belowMarkIndex;

        private char aboveMark;

        private int aboveMarkIndex;

        private char postMark;

        private int postMarkIndex;

        private char initialMark;

        private int initialMarkIndex;

        private ulong markFlags;

        /// <summary>
        /// Output position of the current cluster's flushed pre mark, or -1.
        /// </summary>
        private int preMarkPosition;

        private ScriptShaper.ClusterList clusters;

        private char preBase;

        private char postBase;

        private int baseIndex;

        private ulong baseFlags;

        private char postVowel;

        private char preVowel;

        private int vowelIndex;

        private ulong vowelFlags;

        private List<uint> flags = new List<uint>();

        private List<int> indices = new List<int>();
    }

    private sealed class ClusterSpan
    {
        public int StartIndex;

        public int EndIndex;
    }

    private sealed partial class ScriptTable
    {
        /// <summary>
        /// LastCode is derived so the table covers FirstCode through FirstCode + i.Length - 1. For
        /// Devanagari, 113 entries starting at 2304 give LastCode 2416.
        /// </summary>
        public ScriptTable(uint a, int b, uint g, long[] i, uint[][] r)
        {
            this.FirstCode = a;
            this.LastCode = a + (uint)i.Length - 1u;
            this.ClassCount = b;
            this.Flags = g;
            this.StateValues = i;
            this.Extras = r;
        }

        public uint FirstCode;

        public uint LastCode;

        public int ClassCount;

        /// <summary>
        /// Bit field read by Reorder. The low 16 bits are the post-base scan limit; the 268435456,
        /// 536870912, 1073741824 and 2147483648 bits turn on cluster recording, the joiner prefix
        /// rule and two changes of output order.
        /// </summary>
        public uint Flags;

        public long[] StateValues;

        public uint[][] Extras;
    }

    private sealed partial class ClusterList
    {
        /// <summary>
        /// Pre-sizes Spans to the input length; Count starts at 0.
        /// </summary>
        public ClusterList(int a)
        {
            this.capacity = a;
            this.Count = 0;
            this.Spans = new List<ScriptShaper.ClusterSpan>(a);
        }

        public int Count;

        private int capacity;

        public List<ScriptShaper.ClusterSpan> Spans;
    }

    internal sealed partial class ShapedText
    {
        /// <summary>
        /// Keeps the references it is given, so the lists are the builder's own and not copies.
        /// </summary>
        internal ShapedText(string a, List<uint> b, List<int> g)
        {
            this.text = a;
            this.flags = b;
            this.indices = g;
        }

        private string text;

        private List<uint> flags;

        private List<int> indices;
    }
}
