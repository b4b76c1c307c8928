using System;
using System.Collections.Generic;
using System.Drawing;

/// <summary>
/// The named media sizes of print tickets and their sizes, converting between the two. Sizes are
/// in points, the shorter side first.
/// </summary>
internal static class MediaSizeConverter
{
    /// <summary>
    /// Two sizes closer than this on each side, in points, are taken as the same size.
    /// </summary>
    private const float Tolerance = 1f;

    /// <summary>
    /// 72 points to the inch of 25.4 millimetres.
    /// </summary>
    private const double PointsPerMillimetre = 72d / 25.4d;

    private static readonly List<KeyValuePair<string, SizeF>> Sizes = new List<KeyValuePair<string, SizeF>>();

    static MediaSizeConverter()
    {
        // Width and height in millimetres.
        Add(StringTable.Lookup(-823220081), 297, 420); // ISOA3
        Add(StringTable.Lookup(-823220033), 210, 297); // ISOA4
        Add(StringTable.Lookup(-823220049), 148, 210); // ISOA5
        Add(StringTable.Lookup(-823219873), 250, 353); // ISOB4
        Add(StringTable.Lookup(-823219889), 176, 250); // ISOB5Envelope
        Add(StringTable.Lookup(-823219849), 110, 220); // PRC5Envelope
        Add(StringTable.Lookup(-823219940), 184.15, 266.7); // NorthAmericaExecutive
        Add(StringTable.Lookup(-823219908), 210, 330); // OtherMetricFolio
        Add(StringTable.Lookup(-823219935), 279.4, 431.8); // NorthAmerica11x17
        Add(StringTable.Lookup(-823219771), 215.9, 355.6); // NorthAmericaLegal
        Add(StringTable.Lookup(-823219735), 215.9, 279.4); // NorthAmericaLetter
        Add(StringTable.Lookup(-823219828), 254, 355.6); // NorthAmerica10x14
        Add(StringTable.Lookup(-823219792), 203.2, 254); // NorthAmerica8x10
        Add(StringTable.Lookup(-823218603), 139.7, 215.9); // NorthAmericaStatement
        Add(StringTable.Lookup(-823218571), 110, 220); // ISODLEnvelope
        Add(StringTable.Lookup(-823218659), 174, 235); // ISOA5Extra
        Add(StringTable.Lookup(-823218680), 31, 44); // ISOB10
        Add(StringTable.Lookup(-823218629), 44, 62); // ISOB9
        Add(StringTable.Lookup(-823218645), 62, 88); // ISOB8
        Add(StringTable.Lookup(-823218469), 26, 37); // ISOA10
        Add(StringTable.Lookup(-823218486), 37, 52); // ISOA9
        Add(StringTable.Lookup(-823218438), 88, 125); // ISOB7
        Add(StringTable.Lookup(-823218454), 707, 1000); // ISOB1
        Add(StringTable.Lookup(-823218534), 1000, 1414); // ISOB0
        Add(StringTable.Lookup(-823218550), 353, 500); // ISOB3
        Add(StringTable.Lookup(-823218502), 500, 707); // ISOB2
        Add(StringTable.Lookup(-823218518), 105, 148); // ISOA6
        Add(StringTable.Lookup(-823218342), 594, 841); // ISOA1
        Add(StringTable.Lookup(-823218358), 841, 1189); // ISOA0
        Add(StringTable.Lookup(-823218310), 420, 594); // ISOA2
        Add(StringTable.Lookup(-823218326), 235.5, 322.3); // ISOA4Extra
        Add(StringTable.Lookup(-823218415), 81, 114); // ISOC7
        Add(StringTable.Lookup(-823218431), 114, 162); // ISOC6
        Add(StringTable.Lookup(-823218383), 52, 74); // ISOA8
        Add(StringTable.Lookup(-823218399), 74, 105); // ISOA7
        Add(StringTable.Lookup(-823218223), 201, 276); // ISOB5Extra
        Add(StringTable.Lookup(-823218180), 250, 353); // ISOB4Envelope
        Add(StringTable.Lookup(-823218204), 322, 445); // ISOA3Extra
        Add(StringTable.Lookup(-823218285), 114, 229); // ISOC6C5Envelope
        Add(StringTable.Lookup(-823218251), 320, 450); // ISOSRA3
        Add(StringTable.Lookup(-823218265), 28, 40); // ISOC10
        Add(StringTable.Lookup(-823219114), 40, 57); // ISOC9
        Add(StringTable.Lookup(-823219130), 57, 81); // ISOC8
        Add(StringTable.Lookup(-823219082), 162, 229); // ISOC5
        Add(StringTable.Lookup(-823219098), 229, 324); // ISOC4
        Add(StringTable.Lookup(-823219178), 648, 917); // ISOC1
        Add(StringTable.Lookup(-823219194), 917, 1297); // ISOC0
        Add(StringTable.Lookup(-823219146), 324, 458); // ISOC3
        Add(StringTable.Lookup(-823219162), 458, 648); // ISOC2
        Add(StringTable.Lookup(-823218986), 127, 292.1); // NorthAmericaNumber14Envelope
        Add(StringTable.Lookup(-823218961), 330.2, 482.6); // NorthAmericaSuperB
        Add(StringTable.Lookup(-823219054), 241.3, 304.8); // NorthAmericaLetterExtra
        Add(StringTable.Lookup(-823219028), 558.8, 863.6); // NorthAmericaDSheet
        Add(StringTable.Lookup(-823218861), 120.65, 279.4); // NorthAmericaNumber12Envelope
        Add(StringTable.Lookup(-823218840), 101.6, 152.4); // NorthAmerica4x6
        Add(StringTable.Lookup(-823218926), 101.6, 203.2); // NorthAmerica4x8
        Add(StringTable.Lookup(-823218892), 98.425, 190.5); // NorthAmericaMonarchEnvelope
        Add(StringTable.Lookup(-823218734), 254, 279.4); // NorthAmerica10x11
        Add(StringTable.Lookup(-823218698), 92.075, 165.1); // NorthAmericaPersonalEnvelope
        Add(StringTable.Lookup(-823218801), 215, 275); // NorthAmericaQuarto
        Add(StringTable.Lookup(-823218766), 104.775, 241.3); // NorthAmericaNumber10Envelope
        Add(StringTable.Lookup(-823217589), 114.3, 263.525); // NorthAmericaNumber11Envelope
        Add(StringTable.Lookup(-823217568), 431.8, 558.8); // NorthAmericaCSheet
        Add(StringTable.Lookup(-823217657), 228.6, 279.4); // NorthAmerica9x11
        Add(StringTable.Lookup(-823217624), 254, 304.8); // NorthAmerica10x12
        Add(StringTable.Lookup(-823217460), 215.9, 304.8); // NorthAmericaGermanStandardFanfold
        Add(StringTable.Lookup(-823217440), 609.6, 914.4); // NorthAmericaArchitectureDSheet
        Add(StringTable.Lookup(-823217477), 227, 356); // NorthAmericaSuperA
        Add(StringTable.Lookup(-823217314), 228.6, 304.8); // NorthAmericaArchitectureASheet
        Add(StringTable.Lookup(-823217295), 98.425, 225.425); // NorthAmericaNumber9Envelope
        Add(StringTable.Lookup(-823217393), 304.8, 457.2); // NorthAmericaTabloidExtra
        Add(StringTable.Lookup(-823217368), 215.9, 322.3); // NorthAmericaLetterPlus
        Add(StringTable.Lookup(-823217205), 355.6, 431.8); // NorthAmerica14x17
        Add(StringTable.Lookup(-823217169), 127, 177.8); // NorthAmerica5x7
        Add(StringTable.Lookup(-823217263), 304.8, 457.2); // NorthAmericaArchitectureBSheet
        Add(StringTable.Lookup(-823217240), 457.2, 609.6); // NorthAmericaArchitectureCSheet
        Add(StringTable.Lookup(-823218109), 215.9, 330.2); // NorthAmericaGermanLegalFanfold
        Add(StringTable.Lookup(-823218150), 914.4, 1219.2); // NorthAmericaArchitectureESheet
        Add(StringTable.Lookup(-823218131), 863.6, 1117.6); // NorthAmericaESheet
        Add(StringTable.Lookup(-823217968), 102, 176); // PRC2Envelope
        Add(StringTable.Lookup(-823217927), 160, 230); // PRC7Envelope
        Add(StringTable.Lookup(-823217946), 120, 309); // PRC8Envelope
        Add(StringTable.Lookup(-823218033), 120, 320); // PRC6Envelope
        Add(StringTable.Lookup(-823217996), 110, 208); // PRC4Envelope
        Add(StringTable.Lookup(-823217827), 102, 165); // PRC1Envelope
        Add(StringTable.Lookup(-823217846), 146, 215); // PRC16K
        Add(StringTable.Lookup(-823217803), 97, 151); // PRC32KBig
        Add(StringTable.Lookup(-823217823), 97, 151); // PRC32K
        Add(StringTable.Lookup(-823217904), 125, 176); // PRC3Envelope
        Add(StringTable.Lookup(-823217863), 89, 127); // JapanLPhoto
        Add(StringTable.Lookup(-823217881), 98, 148); // JapanYou3Envelope
        Add(StringTable.Lookup(-823217717), 100, 148); // JapanHagakiPostcard
        Add(StringTable.Lookup(-823217687), 148, 200); // JapanDoubleHagakiPostcard
        Add(StringTable.Lookup(-823217787), 120, 176); // JapanYou1Envelope
        Add(StringTable.Lookup(-823217751), 200, 296); // JapanQuadrupleHagakiPostcard
        Add(StringTable.Lookup(-823216570), 127, 178); // Japan2LPhoto
        Add(StringTable.Lookup(-823216529), 105, 235); // JapanYou4Envelope
        Add(StringTable.Lookup(-823216621), 240, 332); // JapanKaku2Envelope
        Add(StringTable.Lookup(-823216586), 90, 205); // JapanChou4Envelope
        Add(StringTable.Lookup(-823216427), 216, 277); // JapanKaku3Envelope
        Add(StringTable.Lookup(-823216392), 120, 235); // JapanChou3Envelope
        Add(StringTable.Lookup(-823216481), 98, 190); // JapanYou6Envelope
        Add(StringTable.Lookup(-823216509), 32, 45); // JISB10
        Add(StringTable.Lookup(-823216462), 64, 91); // JISB8
        Add(StringTable.Lookup(-823216478), 45, 64); // JISB9
        Add(StringTable.Lookup(-823216302), 515, 728); // JISB2
        Add(StringTable.Lookup(-823216318), 364, 515); // JISB3
        Add(StringTable.Lookup(-823216270), 1030, 1456); // JISB0
        Add(StringTable.Lookup(-823216286), 728, 1030); // JISB1
        Add(StringTable.Lookup(-823216366), 128, 182); // JISB6
        Add(StringTable.Lookup(-823216382), 91, 128); // JISB7
        Add(StringTable.Lookup(-823216334), 257, 364); // JISB4
        Add(StringTable.Lookup(-823216350), 182, 257); // JISB5
        Add(StringTable.Lookup(-823216174), 55, 91); // BusinessCard
        Add(StringTable.Lookup(-823216133), 210, 330); // OtherMetricA4Plus
        Add(StringTable.Lookup(-823216225), 54, 86); // CreditCard
        Add(StringTable.Lookup(-823216246), 220, 220); // OtherMetricInviteEnvelope
        Add(StringTable.Lookup(-823216218), 329, 483); // OtherMetricA3Plus
        Add(StringTable.Lookup(-823217078), 110, 230); // OtherMetricItalianEnvelope
    }

    private static void Add(string name, double width, double height)
    {
        Sizes.Add(new KeyValuePair<string, SizeF>(name, new SizeF((float)(width * PointsPerMillimetre), (float)(height * PointsPerMillimetre))));
    }

    /// <summary>
    /// The size of the named media, in points; empty for a name not in the table.
    /// </summary>
    public static SizeF Convert(string name)
    {
        foreach (KeyValuePair<string, SizeF> entry in Sizes)
        {
            if (entry.Key == name)
            {
                return entry.Value;
            }
        }
        return SizeF.Empty;
    }

    /// <summary>
    /// The name of the first media of that size in either orientation, or null when none matches.
    /// </summary>
    public static string Convert(SizeF size)
    {
        float shorter = Math.Min(size.Width, size.Height);
        float longer = Math.Max(size.Width, size.Height);
        foreach (KeyValuePair<string, SizeF> entry in Sizes)
        {
            if (Math.Abs(entry.Value.Width - shorter) < Tolerance && Math.Abs(entry.Value.Height - longer) < Tolerance)
            {
                return entry.Key;
            }
        }
        return null;
    }
}
