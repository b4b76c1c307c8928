/*
 * Maps color names, taken from StringTable, to Color2 values. The static constructor fills
 * namesToColors once, then builds colorsToNames by swapping every key and value. ParseColor may
 * replace the incoming name with another StringTable entry before the map is consulted, and passes
 * Color2.Transparent along with the name to the lookup.
 */
using SmDictionary = System.Collections.Generic.Dictionary<Color2, string>;

internal static class ColorNames
{
    #region Fields
    /// <summary>
    /// Name-to-color map. Its comparer and its handling of repeated keys come from
    /// DictionaryFactory.Create, so how names are matched is decided there.
    /// </summary>
    private static readonly System.Collections.Generic.IDictionary<string, Color2> namesToColors;

    /// <summary>
    /// Reverse map built from namesToColors, holding one name per color.
    /// </summary>
    private static readonly System.Collections.Generic.IDictionary<Color2, string> colorsToNames;
    #endregion

    #region Constructors and Destructors
    /// <summary>
    /// Runs once, before the class is first used. colorsToNames is a Dictionary, whose Add throws
    /// on a repeated key. If two names are mapped to one color, the constructor fails and the class
    /// can't be used for the rest of the process (TypeInitializationException).
    /// </summary>
    static ColorNames()
    {
        namesToColors = DictionaryFactory.Create<Color2>();
        colorsToNames = new SmDictionary();
        namesToColors.Clear();
        // The real names live in StringTable. The order of these Add calls doesn't change how a
        // name is looked up.
        namesToColors.Add(StringTable.Lookup(-823318952), Color2.AliceBlue);
        namesToColors.Add(StringTable.Lookup(-823318968), Color2.AntiqueWhite);
        namesToColors.Add(StringTable.Lookup(-823318923), Color2.Aquamarine);
        namesToColors.Add(StringTable.Lookup(-823318940), Color2.Azure);
        namesToColors.Add(StringTable.Lookup(-823319016), Color2.Beige);
        namesToColors.Add(StringTable.Lookup(-823319028), Color2.Bisque);
        namesToColors.Add(StringTable.Lookup(-823271328), Color2.hou);
        namesToColors.Add(StringTable.Lookup(-823319037), Color2.BlanchedAlmond);
        namesToColors.Add(StringTable.Lookup(-823318994), Color2.Blue);
        namesToColors.Add(StringTable.Lookup(-823319005), Color2.BlueViolet);
        namesToColors.Add(StringTable.Lookup(-823318830), Color2.Brown);
        namesToColors.Add(StringTable.Lookup(-823318842), Color2.BurlyWood);
        namesToColors.Add(StringTable.Lookup(-823318794), Color2.CadetBlue);
        namesToColors.Add(StringTable.Lookup(-823318810), Color2.Chartreuse);
        namesToColors.Add(StringTable.Lookup(-823318895), Color2.Chocolate);
        namesToColors.Add(StringTable.Lookup(-823318911), Color2.Coral);
        namesToColors.Add(StringTable.Lookup(-823318859), Color2.CornflowerBlue);
        namesToColors.Add(StringTable.Lookup(-823318880), Color2.Cornsilk);
        namesToColors.Add(StringTable.Lookup(-823318703), Color2.Crimson);
        namesToColors.Add(StringTable.Lookup(-823318713), Color2.Cyan);
        namesToColors.Add(StringTable.Lookup(-823318664), Color2.DeepPink);
        namesToColors.Add(StringTable.Lookup(-823318679), Color2.DeepSkyBlue);
        namesToColors.Add(StringTable.Lookup(-823318757), Color2.DimGray);
        namesToColors.Add(StringTable.Lookup(-823318775), Color2.DarkBlue);
        namesToColors.Add(StringTable.Lookup(-823318722), Color2.DarkCyan);
        namesToColors.Add(StringTable.Lookup(-823318737), Color2.DarkGoldenrod);
        namesToColors.Add(StringTable.Lookup(-823318565), Color2.DarkGray);
        namesToColors.Add(StringTable.Lookup(-823318584), Color2.DarkGreen);
        namesToColors.Add(StringTable.Lookup(-823318536), Color2.DarkKhaki);
        namesToColors.Add(StringTable.Lookup(-823318552), Color2.DarkMagenta);
        namesToColors.Add(StringTable.Lookup(-823318630), Color2.DarkOliveGreen);
        namesToColors.Add(StringTable.Lookup(-823318655), Color2.DarkOrange);
        namesToColors.Add(StringTable.Lookup(-823318608), Color2.DarkOrchid);
        namesToColors.Add(StringTable.Lookup(-823318621), Color2.DarkRed);
        namesToColors.Add(StringTable.Lookup(-823319471), Color2.DarkSalmon);
        namesToColors.Add(StringTable.Lookup(-823319488), Color2.DarkSeaGreen);
        namesToColors.Add(StringTable.Lookup(-823319443), Color2.DarkSlateBlue);
        namesToColors.Add(StringTable.Lookup(-823319527), Color2.DarkSlateGray);
        namesToColors.Add(StringTable.Lookup(-823319547), Color2.DarkTurquoise);
        namesToColors.Add(StringTable.Lookup(-823319503), Color2.DarkViolet);
        namesToColors.Add(StringTable.Lookup(-823319520), Color2.DodgerBlue);
        namesToColors.Add(StringTable.Lookup(-823319341), Color2.Firebrick);
        namesToColors.Add(StringTable.Lookup(-823319357), Color2.FloralWhite);
        namesToColors.Add(StringTable.Lookup(-823319315), Color2.ForestGreen);
        namesToColors.Add(StringTable.Lookup(-823319393), Color2.Gainsboro);
        namesToColors.Add(StringTable.Lookup(-823319409), Color2.GhostWhite);
        namesToColors.Add(StringTable.Lookup(-823319362), Color2.Gold);
        namesToColors.Add(StringTable.Lookup(-823319373), Color2.GreenYellow);
        namesToColors.Add(StringTable.Lookup(-823319389), Color2.Goldenrod);
        namesToColors.Add(StringTable.Lookup(-823319212), Color2.Gray);
        namesToColors.Add(StringTable.Lookup(-823319224), Color2.Green);
        namesToColors.Add(StringTable.Lookup(-823319174), Color2.Honeydew);
        namesToColors.Add(StringTable.Lookup(-823319189), Color2.HotPink);
        namesToColors.Add(StringTable.Lookup(-823319271), Color2.IndianRed);
        namesToColors.Add(StringTable.Lookup(-823319287), Color2.Indigo);
        namesToColors.Add(StringTable.Lookup(-823319236), Color2.Ivory);
        namesToColors.Add(StringTable.Lookup(-823319248), Color2.Khaki);
        namesToColors.Add(StringTable.Lookup(-823319260), Color2.Lavender);
        namesToColors.Add(StringTable.Lookup(-823319083), Color2.LavenderBlush);
        namesToColors.Add(StringTable.Lookup(-823319103), Color2.LawnGreen);
        namesToColors.Add(StringTable.Lookup(-823319055), Color2.LemonChiffon);
        namesToColors.Add(StringTable.Lookup(-823319070), Color2.Lime);
        namesToColors.Add(StringTable.Lookup(-823319145), Color2.LimeGreen);
        namesToColors.Add(StringTable.Lookup(-823319161), Color2.Linen);
        namesToColors.Add(StringTable.Lookup(-823319109), Color2.LightBlue);
        namesToColors.Add(StringTable.Lookup(-823319125), Color2.LightCoral);
        namesToColors.Add(StringTable.Lookup(-823317926), Color2.LightCyan);
        namesToColors.Add(StringTable.Lookup(-823317942), Color2.LightGoldenrodYellow);
        namesToColors.Add(StringTable.Lookup(-823317905), Color2.LightGray);
        namesToColors.Add(StringTable.Lookup(-823317985), Color2.LightGreen);
        namesToColors.Add(StringTable.Lookup(-823318002), Color2.LightPink);
        namesToColors.Add(StringTable.Lookup(-823317954), Color2.LightSalmon);
        namesToColors.Add(StringTable.Lookup(-823317976), Color2.LightSeaGreen);
        namesToColors.Add(StringTable.Lookup(-823317804), Color2.LightSkyBlue);
        namesToColors.Add(StringTable.Lookup(-823317823), Color2.LightSlateGray);
        namesToColors.Add(StringTable.Lookup(-823317780), Color2.LightSteelBlue);
        namesToColors.Add(StringTable.Lookup(-823317861), Color2.LightYellow);
        namesToColors.Add(StringTable.Lookup(-823317883), Color2.Magenta);
        namesToColors.Add(StringTable.Lookup(-823317829), Color2.Maroon);
        namesToColors.Add(StringTable.Lookup(-823317842), Color2.MediumAquamarine);
        namesToColors.Add(StringTable.Lookup(-823317670), Color2.MediumBlue);
        namesToColors.Add(StringTable.Lookup(-823317688), Color2.MediumOrchid);
        namesToColors.Add(StringTable.Lookup(-823317640), Color2.MediumPurple);
        namesToColors.Add(StringTable.Lookup(-823317656), Color2.MediumSeaGreen);
        namesToColors.Add(StringTable.Lookup(-823317734), Color2.MediumSlateBlue);
        namesToColors.Add(StringTable.Lookup(-823317753), Color2.MediumSpringGreen);
        namesToColors.Add(StringTable.Lookup(-823317710), Color2.MediumTurquoise);
        namesToColors.Add(StringTable.Lookup(-823317537), Color2.MediumVioletRed);
        namesToColors.Add(StringTable.Lookup(-823317560), Color2.MidnightBlue);
        namesToColors.Add(StringTable.Lookup(-823317515), Color2.MintCream);
        namesToColors.Add(StringTable.Lookup(-823317531), Color2.MistyRose);
        namesToColors.Add(StringTable.Lookup(-823317611), Color2.Moccasin);
        namesToColors.Add(StringTable.Lookup(-823317622), Color2.NavajoWhite);
        namesToColors.Add(StringTable.Lookup(-823317580), Color2.Navy);
        namesToColors.Add(StringTable.Lookup(-823317591), Color2.OldLace);
        namesToColors.Add(StringTable.Lookup(-823318433), Color2.Olive);
        namesToColors.Add(StringTable.Lookup(-823318445), Color2.OliveDrab);
        namesToColors.Add(StringTable.Lookup(-823318461), Color2.Orange);
        namesToColors.Add(StringTable.Lookup(-823318410), Color2.OrangeRed);
        namesToColors.Add(StringTable.Lookup(-823318426), Color2.Orchid);
        namesToColors.Add(StringTable.Lookup(-823318507), Color2.PaleGoldenrod);
        namesToColors.Add(StringTable.Lookup(-823318527), Color2.PaleGreen);
        namesToColors.Add(StringTable.Lookup(-823318479), Color2.PaleTurquoise);
        namesToColors.Add(StringTable.Lookup(-823318307), Color2.PaleVioletRed);
        namesToColors.Add(StringTable.Lookup(-823318327), Color2.PapayaWhip);
        namesToColors.Add(StringTable.Lookup(-823318280), Color2.PeachPuff);
        namesToColors.Add(StringTable.Lookup(-823318296), Color2.Peru);
        namesToColors.Add(StringTable.Lookup(-823318371), Color2.Pink);
        namesToColors.Add(StringTable.Lookup(-823318378), Color2.Plum);
        namesToColors.Add(StringTable.Lookup(-823318389), Color2.PowderBlue);
        namesToColors.Add(StringTable.Lookup(-823318342), Color2.Purple);
        namesToColors.Add(StringTable.Lookup(-823318359), Color2.Red);
        namesToColors.Add(StringTable.Lookup(-823318365), Color2.RosyBrown);
        namesToColors.Add(StringTable.Lookup(-823318189), Color2.RoyalBlue);
        namesToColors.Add(StringTable.Lookup(-823318205), Color2.SaddleBrown);
        namesToColors.Add(StringTable.Lookup(-823318163), Color2.Salmon);
        namesToColors.Add(StringTable.Lookup(-823318176), Color2.SandyBrown);
        namesToColors.Add(StringTable.Lookup(-823318253), Color2.SeaGreen);
        namesToColors.Add(StringTable.Lookup(-823318272), Color2.SeaShell);
        namesToColors.Add(StringTable.Lookup(-823318223), Color2.Sienna);
        namesToColors.Add(StringTable.Lookup(-823318236), Color2.Silver);
        namesToColors.Add(StringTable.Lookup(-823318053), Color2.SkyBlue);
        namesToColors.Add(StringTable.Lookup(-823318071), Color2.SlateBlue);
        namesToColors.Add(StringTable.Lookup(-823318023), Color2.SlateGray);
        namesToColors.Add(StringTable.Lookup(-823318039), Color2.Snow);
        namesToColors.Add(StringTable.Lookup(-823318046), Color2.SpringGreen);
        namesToColors.Add(StringTable.Lookup(-823318132), Color2.SteelBlue);
        namesToColors.Add(StringTable.Lookup(-823318084), Color2.Tan);
        namesToColors.Add(StringTable.Lookup(-823318090), Color2.Teal);
        namesToColors.Add(StringTable.Lookup(-823318101), Color2.Thistle);
        namesToColors.Add(StringTable.Lookup(-823316903), Color2.Tomato);
        namesToColors.Add(StringTable.Lookup(-823316916), Color2.Turquoise);
        namesToColors.Add(StringTable.Lookup(-823316868), Color2.Violet);
        namesToColors.Add(StringTable.Lookup(-823316877), Color2.Wheat);
        namesToColors.Add(StringTable.Lookup(-823316889), Color2.htt);
        namesToColors.Add(StringTable.Lookup(-823316965), Color2.WhiteSmoke);
        namesToColors.Add(StringTable.Lookup(-823316982), Color2.Yellow);
        namesToColors.Add(StringTable.Lookup(-823316935), Color2.YellowGreen);
        // Each name becomes the value stored under its color. With no repeated colors, the result
        // doesn't depend on the order of enumeration.
        foreach (System.Collections.Generic.KeyValuePair<string, Color2> keyValuePair in namesToColors)
        {
            colorsToNames.Add(keyValuePair.Value, keyValuePair.Key);
        }
    }
    #endregion

    #region Methods
    /// <summary>
    /// The name is compared with two StringTable entries through ImageStreamHelper.NamesMatch. A
    /// match replaces it with a different entry. The branches are exclusive, so at most one
    /// replacement happens.
    /// </summary>
    public static Color2 ParseColor(string name)
    {
        if (ImageStreamHelper.NamesMatch(name, StringTable.Lookup(-823316949)))
        {
            name = StringTable.Lookup(-823316772);
        } else if (ImageStreamHelper.NamesMatch(name, StringTable.Lookup(-823316783)))
        {
            name = StringTable.Lookup(-823316793);
        }
        // BitHelper.csm receives the map, the possibly replaced name and Color2.Transparent, and
        // its result is returned unchanged.
        return BitHelper.csm<string, Color2>(namesToColors, name, Color2.Transparent);
    }
    #endregion
}
