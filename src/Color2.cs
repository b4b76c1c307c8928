using System;
using System.Drawing;

/// <summary>
/// An ARGB colour with 8-bit components. Colours are equal when their four components are equal,
/// so they can serve as dictionary keys. Components given to the constructors are clamped to 0..255.
/// </summary>
internal sealed class Color2
{
    private readonly int alpha;
    private readonly int red;
    private readonly int green;
    private readonly int blue;

    public static readonly Color2 Empty = new Color2(0);
    public static readonly Color2 Black = FromKnown(KnownColor.Black);
    public static readonly Color2 White = FromKnown(KnownColor.White);
    public static readonly Color2 Window = FromKnown(KnownColor.Window);
    public static readonly Color2 WindowText = FromKnown(KnownColor.WindowText);
    public static readonly Color2 Control = FromKnown(KnownColor.Control);
    public static readonly Color2 ControlDark = FromKnown(KnownColor.ControlDark);

    // The named web colours in alphabetical order of their names.
    public static readonly Color2 hon = FromKnown(KnownColor.AliceBlue);
    public static readonly Color2 hoo = FromKnown(KnownColor.AntiqueWhite);
    public static readonly Color2 hop = FromKnown(KnownColor.Aqua);
    public static readonly Color2 hoq = FromKnown(KnownColor.Aquamarine);
    public static readonly Color2 hor = FromKnown(KnownColor.Azure);
    public static readonly Color2 hos = FromKnown(KnownColor.Beige);
    public static readonly Color2 hot = FromKnown(KnownColor.Bisque);
    public static readonly Color2 hou = FromKnown(KnownColor.Black);
    public static readonly Color2 hov = FromKnown(KnownColor.BlanchedAlmond);
    public static readonly Color2 how = FromKnown(KnownColor.Blue);
    public static readonly Color2 hox = FromKnown(KnownColor.BlueViolet);
    public static readonly Color2 hoy = FromKnown(KnownColor.Brown);
    public static readonly Color2 hoz = FromKnown(KnownColor.BurlyWood);
    public static readonly Color2 hpa = FromKnown(KnownColor.CadetBlue);
    public static readonly Color2 hpb = FromKnown(KnownColor.Chartreuse);
    public static readonly Color2 hpc = FromKnown(KnownColor.Chocolate);
    public static readonly Color2 hpd = FromKnown(KnownColor.Coral);
    public static readonly Color2 hpe = FromKnown(KnownColor.CornflowerBlue);
    public static readonly Color2 hpf = FromKnown(KnownColor.Cornsilk);
    public static readonly Color2 hpg = FromKnown(KnownColor.Crimson);
    public static readonly Color2 hph = FromKnown(KnownColor.Cyan);
    public static readonly Color2 hpi = FromKnown(KnownColor.DarkBlue);
    public static readonly Color2 hpj = FromKnown(KnownColor.DarkCyan);
    public static readonly Color2 hpk = FromKnown(KnownColor.DarkGoldenrod);
    public static readonly Color2 hpl = FromKnown(KnownColor.DarkGray);
    public static readonly Color2 hpm = FromKnown(KnownColor.DarkGreen);
    public static readonly Color2 hpn = FromKnown(KnownColor.DarkKhaki);
    public static readonly Color2 hpo = FromKnown(KnownColor.DarkMagenta);
    public static readonly Color2 hpp = FromKnown(KnownColor.DarkOliveGreen);
    public static readonly Color2 hpq = FromKnown(KnownColor.DarkOrange);
    public static readonly Color2 hpr = FromKnown(KnownColor.DarkOrchid);
    public static readonly Color2 hps = FromKnown(KnownColor.DarkRed);
    public static readonly Color2 hpt = FromKnown(KnownColor.DarkSalmon);
    public static readonly Color2 hpu = FromKnown(KnownColor.DarkSeaGreen);
    public static readonly Color2 hpv = FromKnown(KnownColor.DarkSlateBlue);
    public static readonly Color2 hpw = FromKnown(KnownColor.DarkSlateGray);
    public static readonly Color2 hpx = FromKnown(KnownColor.DarkTurquoise);
    public static readonly Color2 hpy = FromKnown(KnownColor.DarkViolet);
    public static readonly Color2 hpz = FromKnown(KnownColor.DeepPink);
    public static readonly Color2 hqa = FromKnown(KnownColor.DeepSkyBlue);
    public static readonly Color2 hqb = FromKnown(KnownColor.DimGray);
    public static readonly Color2 hqc = FromKnown(KnownColor.DodgerBlue);
    public static readonly Color2 hqd = FromKnown(KnownColor.Firebrick);
    public static readonly Color2 hqe = FromKnown(KnownColor.FloralWhite);
    public static readonly Color2 hqf = FromKnown(KnownColor.ForestGreen);
    public static readonly Color2 hqg = FromKnown(KnownColor.Fuchsia);
    public static readonly Color2 hqh = FromKnown(KnownColor.Gainsboro);
    public static readonly Color2 hqi = FromKnown(KnownColor.GhostWhite);
    public static readonly Color2 hqj = FromKnown(KnownColor.Gold);
    public static readonly Color2 hqk = FromKnown(KnownColor.Goldenrod);
    public static readonly Color2 hql = FromKnown(KnownColor.Gray);
    public static readonly Color2 hqm = FromKnown(KnownColor.Green);
    public static readonly Color2 hqn = FromKnown(KnownColor.GreenYellow);
    public static readonly Color2 hqo = FromKnown(KnownColor.Honeydew);
    public static readonly Color2 hqp = FromKnown(KnownColor.HotPink);
    public static readonly Color2 hqq = FromKnown(KnownColor.IndianRed);
    public static readonly Color2 hqr = FromKnown(KnownColor.Indigo);
    public static readonly Color2 hqs = FromKnown(KnownColor.Ivory);
    public static readonly Color2 hqt = FromKnown(KnownColor.Khaki);
    public static readonly Color2 hqu = FromKnown(KnownColor.Lavender);
    public static readonly Color2 hqv = FromKnown(KnownColor.LavenderBlush);
    public static readonly Color2 hqw = FromKnown(KnownColor.LawnGreen);
    public static readonly Color2 hqx = FromKnown(KnownColor.LemonChiffon);
    public static readonly Color2 hqy = FromKnown(KnownColor.LightBlue);
    public static readonly Color2 hqz = FromKnown(KnownColor.LightCoral);
    public static readonly Color2 hra = FromKnown(KnownColor.LightCyan);
    public static readonly Color2 hrb = FromKnown(KnownColor.LightGoldenrodYellow);
    public static readonly Color2 hrc = FromKnown(KnownColor.LightGray);
    public static readonly Color2 hrd = FromKnown(KnownColor.LightGreen);
    public static readonly Color2 hre = FromKnown(KnownColor.LightPink);
    public static readonly Color2 hrf = FromKnown(KnownColor.LightSalmon);
    public static readonly Color2 hrg = FromKnown(KnownColor.LightSeaGreen);
    public static readonly Color2 hrh = FromKnown(KnownColor.LightSkyBlue);
    public static readonly Color2 hri = FromKnown(KnownColor.LightSlateGray);
    public static readonly Color2 hrj = FromKnown(KnownColor.LightSteelBlue);
    public static readonly Color2 hrk = FromKnown(KnownColor.LightYellow);
    public static readonly Color2 hrl = FromKnown(KnownColor.Lime);
    public static readonly Color2 hrm = FromKnown(KnownColor.LimeGreen);
    public static readonly Color2 hrn = FromKnown(KnownColor.Linen);
    public static readonly Color2 hro = FromKnown(KnownColor.Magenta);
    public static readonly Color2 hrp = FromKnown(KnownColor.Maroon);
    public static readonly Color2 hrq = FromKnown(KnownColor.MediumAquamarine);
    public static readonly Color2 hrr = FromKnown(KnownColor.MediumBlue);
    public static readonly Color2 hrs = FromKnown(KnownColor.MediumOrchid);
    public static readonly Color2 hrt = FromKnown(KnownColor.MediumPurple);
    public static readonly Color2 hru = FromKnown(KnownColor.MediumSeaGreen);
    public static readonly Color2 hrv = FromKnown(KnownColor.MediumSlateBlue);
    public static readonly Color2 hrw = FromKnown(KnownColor.MediumSpringGreen);
    public static readonly Color2 hrx = FromKnown(KnownColor.MediumTurquoise);
    public static readonly Color2 hry = FromKnown(KnownColor.MediumVioletRed);
    public static readonly Color2 hrz = FromKnown(KnownColor.MidnightBlue);
    public static readonly Color2 hsa = FromKnown(KnownColor.MintCream);
    public static readonly Color2 hsb = FromKnown(KnownColor.MistyRose);
    public static readonly Color2 hsc = FromKnown(KnownColor.Moccasin);
    public static readonly Color2 hsd = FromKnown(KnownColor.NavajoWhite);
    public static readonly Color2 hse = FromKnown(KnownColor.Navy);
    public static readonly Color2 hsf = FromKnown(KnownColor.OldLace);
    public static readonly Color2 hsg = FromKnown(KnownColor.Olive);
    public static readonly Color2 hsh = FromKnown(KnownColor.OliveDrab);
    public static readonly Color2 hsi = FromKnown(KnownColor.Orange);
    public static readonly Color2 hsj = FromKnown(KnownColor.OrangeRed);
    public static readonly Color2 hsk = FromKnown(KnownColor.Orchid);
    public static readonly Color2 hsl = FromKnown(KnownColor.PaleGoldenrod);
    public static readonly Color2 hsm = FromKnown(KnownColor.PaleGreen);
    public static readonly Color2 hsn = FromKnown(KnownColor.PaleTurquoise);
    public static readonly Color2 hso = FromKnown(KnownColor.PaleVioletRed);
    public static readonly Color2 hsp = FromKnown(KnownColor.PapayaWhip);
    public static readonly Color2 hsq = FromKnown(KnownColor.PeachPuff);
    public static readonly Color2 hsr = FromKnown(KnownColor.Peru);
    public static readonly Color2 hss = FromKnown(KnownColor.Pink);
    public static readonly Color2 hst = FromKnown(KnownColor.Plum);
    public static readonly Color2 hsu = FromKnown(KnownColor.PowderBlue);
    public static readonly Color2 hsv = FromKnown(KnownColor.Purple);
    public static readonly Color2 hsw = FromKnown(KnownColor.Red);
    public static readonly Color2 hsx = FromKnown(KnownColor.RosyBrown);
    public static readonly Color2 hsy = FromKnown(KnownColor.RoyalBlue);
    public static readonly Color2 hsz = FromKnown(KnownColor.SaddleBrown);
    public static readonly Color2 hta = FromKnown(KnownColor.Salmon);
    public static readonly Color2 htb = FromKnown(KnownColor.SandyBrown);
    public static readonly Color2 htc = FromKnown(KnownColor.SeaGreen);
    public static readonly Color2 htd = FromKnown(KnownColor.SeaShell);
    public static readonly Color2 hte = FromKnown(KnownColor.Sienna);
    public static readonly Color2 htf = FromKnown(KnownColor.Silver);
    public static readonly Color2 htg = FromKnown(KnownColor.SkyBlue);
    public static readonly Color2 hth = FromKnown(KnownColor.SlateBlue);
    public static readonly Color2 hti = FromKnown(KnownColor.SlateGray);
    public static readonly Color2 htj = FromKnown(KnownColor.Snow);
    public static readonly Color2 htk = FromKnown(KnownColor.SpringGreen);
    public static readonly Color2 htl = FromKnown(KnownColor.SteelBlue);
    public static readonly Color2 htm = FromKnown(KnownColor.Tan);
    public static readonly Color2 htn = FromKnown(KnownColor.Teal);
    public static readonly Color2 hto = FromKnown(KnownColor.Thistle);
    public static readonly Color2 htp = FromKnown(KnownColor.Tomato);
    public static readonly Color2 htq = FromKnown(KnownColor.Turquoise);
    public static readonly Color2 htr = FromKnown(KnownColor.Violet);
    public static readonly Color2 hts = FromKnown(KnownColor.Wheat);
    public static readonly Color2 htt = FromKnown(KnownColor.White);
    public static readonly Color2 htu = FromKnown(KnownColor.WhiteSmoke);
    public static readonly Color2 htv = FromKnown(KnownColor.Yellow);
    public static readonly Color2 htw = FromKnown(KnownColor.YellowGreen);
    /// <summary>
    /// Fully transparent black, the value of Empty.
    /// </summary>
    public static readonly Color2 htx = new Color2(0);
    /// <summary>
    /// The named transparent colour (white with alpha 0).
    /// </summary>
    public static readonly Color2 hty = FromKnown(KnownColor.Transparent);

    /// <summary>
    /// Builds the colour from a packed 0xAARRGGBB value.
    /// </summary>
    public Color2(int argb)
        : this((argb >> 24) & 0xFF, (argb >> 16) & 0xFF, (argb >> 8) & 0xFF, argb & 0xFF)
    {
    }

    /// <summary>
    /// Takes the red, green and blue of <paramref name="rgb"/> with the given alpha.
    /// </summary>
    public Color2(int alpha, Color2 rgb)
        : this(alpha, rgb.red, rgb.green, rgb.blue)
    {
    }

    /// <summary>
    /// An opaque colour.
    /// </summary>
    public Color2(int red, int green, int blue)
        : this(255, red, green, blue)
    {
    }

    public Color2(int alpha, int red, int green, int blue)
    {
        this.alpha = Clamp(alpha);
        this.red = Clamp(red);
        this.green = Clamp(green);
        this.blue = Clamp(blue);
    }

    public static Color2 FromArgb(int alpha, int red, int green, int blue)
    {
        return new Color2(alpha, red, green, blue);
    }

    private static Color2 FromKnown(KnownColor known)
    {
        return new Color2(Color.FromKnownColor(known).ToArgb());
    }

    private static int Clamp(int value)
    {
        return value < 0 ? 0 : (value > 255 ? 255 : value);
    }

    /// <summary>
    /// Alpha component.
    /// </summary>
    public int qvf()
    {
        return alpha;
    }

    public int GetAlpha()
    {
        return alpha;
    }

    public int Base()
    {
        return alpha;
    }

    public int X()
    {
        return alpha;
    }

    /// <summary>
    /// Red component.
    /// </summary>
    public int hub()
    {
        return red;
    }

    public int GetRed()
    {
        return red;
    }

    public int Y()
    {
        return red;
    }

    /// <summary>
    /// Green component.
    /// </summary>
    public int huc()
    {
        return green;
    }

    public int GetGreen()
    {
        return green;
    }

    public int Width()
    {
        return green;
    }

    /// <summary>
    /// Blue component.
    /// </summary>
    public int hud()
    {
        return blue;
    }

    public int GetBlue()
    {
        return blue;
    }

    public int Height()
    {
        return blue;
    }

    /// <summary>
    /// True when the colour is fully opaque.
    /// </summary>
    public bool IsOpaque()
    {
        return alpha == 255;
    }

    private int ToArgb()
    {
        return (alpha << 24) | (red << 16) | (green << 8) | blue;
    }

    public Color ToColor()
    {
        return Color.FromArgb(alpha, red, green, blue);
    }

    /// <summary>
    /// Composites <paramref name="foreground"/> over <paramref name="background"/> by their alphas
    /// (source-over).
    /// </summary>
    public static Color2 CompositeOver(Color2 foreground, Color2 background)
    {
        double fa = foreground.alpha / 255d;
        double ba = background.alpha / 255d;
        double a = fa + ba * (1d - fa);
        if (a <= 0d)
        {
            return new Color2(0, 0, 0, 0);
        }
        return new Color2(
            (int)Math.Round(a * 255d),
            (int)Math.Round((foreground.red * fa + background.red * ba * (1d - fa)) / a),
            (int)Math.Round((foreground.green * fa + background.green * ba * (1d - fa)) / a),
            (int)Math.Round((foreground.blue * fa + background.blue * ba * (1d - fa)) / a));
    }

    public override bool Equals(object obj)
    {
        Color2 other = obj as Color2;
        return other != null && other.ToArgb() == ToArgb();
    }

    public override int GetHashCode()
    {
        return ToArgb();
    }

    public static bool operator ==(Color2 left, Color2 right)
    {
        if (ReferenceEquals(left, right))
        {
            return true;
        }
        if (ReferenceEquals(left, null) || ReferenceEquals(right, null))
        {
            return false;
        }
        return left.ToArgb() == right.ToArgb();
    }

    public static bool operator !=(Color2 left, Color2 right)
    {
        return !(left == right);
    }
}
