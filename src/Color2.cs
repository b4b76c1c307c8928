/*
 * Holds an ARGB colour as four ints, each clamped to 0..255 when built, whether from a packed
 * 0xAARRGGBB value, separate components, another colour's red, green and blue, or a System.Drawing
 * known colour through FromKnown. The named statics are built once, when the class initialises,
 * from System.Drawing's known colours. Several accessors under different names return the same
 * component. Equals, GetHashCode and the == operator all work from the packed value ToArgb gives,
 * so two instances with the same components are interchangeable as dictionary keys. CompositeOver
 * blends two colours with the source-over formula, and ToColor converts back to
 * System.Drawing.Color.
 */
using System;
using System.Drawing;

/// <summary>
/// An ARGB colour with 8-bit components. Colours are equal when their four components are equal,
/// so they can serve as dictionary keys. Components given to the constructors are clamped to 0..255.
/// </summary>
internal sealed class Color2
{
    /// <summary>
    /// The components are already clamped to 0..255 by the four-argument constructor, which every
    /// other constructor chains to, so ToArgb can pack them with plain shifts and no component
    /// spills into its neighbour's byte.
    /// </summary>
    private readonly int alpha;
    private readonly int red;
    private readonly int green;
    private readonly int blue;

    /// <summary>
    /// Static fields initialise in textual order. Empty comes first and calls the packed
    /// constructor directly, so it depends on no other field. A packed value of 0 gives alpha, red,
    /// green and blue all 0.
    /// </summary>
    public static readonly Color2 Empty = new Color2(0);
    /// <summary>
    /// Each known colour goes through FromKnown, which takes System.Drawing's packed ARGB value and
    /// unpacks it with the int constructor.
    /// </summary>
    public static readonly Color2 Black = FromKnown(KnownColor.Black);
    public static readonly Color2 White = FromKnown(KnownColor.White);
    public static readonly Color2 Window = FromKnown(KnownColor.Window);
    public static readonly Color2 WindowText = FromKnown(KnownColor.WindowText);
    public static readonly Color2 Control = FromKnown(KnownColor.Control);
    public static readonly Color2 ControlDark = FromKnown(KnownColor.ControlDark);

    // The named web colours in alphabetical order of their names.
    public static readonly Color2 AliceBlue = FromKnown(KnownColor.AliceBlue);
    public static readonly Color2 AntiqueWhite = FromKnown(KnownColor.AntiqueWhite);
    public static readonly Color2 Aqua = FromKnown(KnownColor.Aqua);
    public static readonly Color2 Aquamarine = FromKnown(KnownColor.Aquamarine);
    public static readonly Color2 Azure = FromKnown(KnownColor.Azure);
    public static readonly Color2 Beige = FromKnown(KnownColor.Beige);
    public static readonly Color2 Bisque = FromKnown(KnownColor.Bisque);
    /// <summary>
    /// Built from KnownColor.Black, as Black is, so the two are separate instances that compare
    /// equal under Equals and ==.
    /// </summary>
    public static readonly Color2 hou = FromKnown(KnownColor.Black);
    public static readonly Color2 BlanchedAlmond = FromKnown(KnownColor.BlanchedAlmond);
    public static readonly Color2 Blue = FromKnown(KnownColor.Blue);
    public static readonly Color2 BlueViolet = FromKnown(KnownColor.BlueViolet);
    public static readonly Color2 Brown = FromKnown(KnownColor.Brown);
    public static readonly Color2 BurlyWood = FromKnown(KnownColor.BurlyWood);
    public static readonly Color2 CadetBlue = FromKnown(KnownColor.CadetBlue);
    public static readonly Color2 Chartreuse = FromKnown(KnownColor.Chartreuse);
    public static readonly Color2 Chocolate = FromKnown(KnownColor.Chocolate);
    public static readonly Color2 Coral = FromKnown(KnownColor.Coral);
    public static readonly Color2 CornflowerBlue = FromKnown(KnownColor.CornflowerBlue);
    public static readonly Color2 Cornsilk = FromKnown(KnownColor.Cornsilk);
    public static readonly Color2 Crimson = FromKnown(KnownColor.Crimson);
    public static readonly Color2 Cyan = FromKnown(KnownColor.Cyan);
    public static readonly Color2 DarkBlue = FromKnown(KnownColor.DarkBlue);
    public static readonly Color2 DarkCyan = FromKnown(KnownColor.DarkCyan);
    public static readonly Color2 DarkGoldenrod = FromKnown(KnownColor.DarkGoldenrod);
    public static readonly Color2 DarkGray = FromKnown(KnownColor.DarkGray);
    public static readonly Color2 DarkGreen = FromKnown(KnownColor.DarkGreen);
    public static readonly Color2 DarkKhaki = FromKnown(KnownColor.DarkKhaki);
    public static readonly Color2 DarkMagenta = FromKnown(KnownColor.DarkMagenta);
    public static readonly Color2 DarkOliveGreen = FromKnown(KnownColor.DarkOliveGreen);
    public static readonly Color2 DarkOrange = FromKnown(KnownColor.DarkOrange);
    public static readonly Color2 DarkOrchid = FromKnown(KnownColor.DarkOrchid);
    public static readonly Color2 DarkRed = FromKnown(KnownColor.DarkRed);
    public static readonly Color2 DarkSalmon = FromKnown(KnownColor.DarkSalmon);
    public static readonly Color2 DarkSeaGreen = FromKnown(KnownColor.DarkSeaGreen);
    public static readonly Color2 DarkSlateBlue = FromKnown(KnownColor.DarkSlateBlue);
    public static readonly Color2 DarkSlateGray = FromKnown(KnownColor.DarkSlateGray);
    public static readonly Color2 DarkTurquoise = FromKnown(KnownColor.DarkTurquoise);
    public static readonly Color2 DarkViolet = FromKnown(KnownColor.DarkViolet);
    public static readonly Color2 DeepPink = FromKnown(KnownColor.DeepPink);
    public static readonly Color2 DeepSkyBlue = FromKnown(KnownColor.DeepSkyBlue);
    public static readonly Color2 DimGray = FromKnown(KnownColor.DimGray);
    public static readonly Color2 DodgerBlue = FromKnown(KnownColor.DodgerBlue);
    public static readonly Color2 Firebrick = FromKnown(KnownColor.Firebrick);
    public static readonly Color2 FloralWhite = FromKnown(KnownColor.FloralWhite);
    public static readonly Color2 ForestGreen = FromKnown(KnownColor.ForestGreen);
    public static readonly Color2 Fuchsia = FromKnown(KnownColor.Fuchsia);
    public static readonly Color2 Gainsboro = FromKnown(KnownColor.Gainsboro);
    public static readonly Color2 GhostWhite = FromKnown(KnownColor.GhostWhite);
    public static readonly Color2 Gold = FromKnown(KnownColor.Gold);
    public static readonly Color2 Goldenrod = FromKnown(KnownColor.Goldenrod);
    public static readonly Color2 Gray = FromKnown(KnownColor.Gray);
    public static readonly Color2 Green = FromKnown(KnownColor.Green);
    public static readonly Color2 GreenYellow = FromKnown(KnownColor.GreenYellow);
    public static readonly Color2 Honeydew = FromKnown(KnownColor.Honeydew);
    public static readonly Color2 HotPink = FromKnown(KnownColor.HotPink);
    public static readonly Color2 IndianRed = FromKnown(KnownColor.IndianRed);
    public static readonly Color2 Indigo = FromKnown(KnownColor.Indigo);
    public static readonly Color2 Ivory = FromKnown(KnownColor.Ivory);
    public static readonly Color2 Khaki = FromKnown(KnownColor.Khaki);
    public static readonly Color2 Lavender = FromKnown(KnownColor.Lavender);
    public static readonly Color2 LavenderBlush = FromKnown(KnownColor.LavenderBlush);
    public static readonly Color2 LawnGreen = FromKnown(KnownColor.LawnGreen);
    public static readonly Color2 LemonChiffon = FromKnown(KnownColor.LemonChiffon);
    public static readonly Color2 LightBlue = FromKnown(KnownColor.LightBlue);
    public static readonly Color2 LightCoral = FromKnown(KnownColor.LightCoral);
    public static readonly Color2 LightCyan = FromKnown(KnownColor.LightCyan);
    public static readonly Color2 LightGoldenrodYellow = FromKnown(KnownColor.LightGoldenrodYellow);
    public static readonly Color2 LightGray = FromKnown(KnownColor.LightGray);
    public static readonly Color2 LightGreen = FromKnown(KnownColor.LightGreen);
    public static readonly Color2 LightPink = FromKnown(KnownColor.LightPink);
    public static readonly Color2 LightSalmon = FromKnown(KnownColor.LightSalmon);
    public static readonly Color2 LightSeaGreen = FromKnown(KnownColor.LightSeaGreen);
    public static readonly Color2 LightSkyBlue = FromKnown(KnownColor.LightSkyBlue);
    public static readonly Color2 LightSlateGray = FromKnown(KnownColor.LightSlateGray);
    public static readonly Color2 LightSteelBlue = FromKnown(KnownColor.LightSteelBlue);
    public static readonly Color2 LightYellow = FromKnown(KnownColor.LightYellow);
    public static readonly Color2 Lime = FromKnown(KnownColor.Lime);
    public static readonly Color2 LimeGreen = FromKnown(KnownColor.LimeGreen);
    public static readonly Color2 Linen = FromKnown(KnownColor.Linen);
    public static readonly Color2 Magenta = FromKnown(KnownColor.Magenta);
    public static readonly Color2 Maroon = FromKnown(KnownColor.Maroon);
    public static readonly Color2 MediumAquamarine = FromKnown(KnownColor.MediumAquamarine);
    public static readonly Color2 MediumBlue = FromKnown(KnownColor.MediumBlue);
    public static readonly Color2 MediumOrchid = FromKnown(KnownColor.MediumOrchid);
    public static readonly Color2 MediumPurple = FromKnown(KnownColor.MediumPurple);
    public static readonly Color2 MediumSeaGreen = FromKnown(KnownColor.MediumSeaGreen);
    public static readonly Color2 MediumSlateBlue = FromKnown(KnownColor.MediumSlateBlue);
    public static readonly Color2 MediumSpringGreen = FromKnown(KnownColor.MediumSpringGreen);
    public static readonly Color2 MediumTurquoise = FromKnown(KnownColor.MediumTurquoise);
    public static readonly Color2 MediumVioletRed = FromKnown(KnownColor.MediumVioletRed);
    public static readonly Color2 MidnightBlue = FromKnown(KnownColor.MidnightBlue);
    public static readonly Color2 MintCream = FromKnown(KnownColor.MintCream);
    public static readonly Color2 MistyRose = FromKnown(KnownColor.MistyRose);
    public static readonly Color2 Moccasin = FromKnown(KnownColor.Moccasin);
    public static readonly Color2 NavajoWhite = FromKnown(KnownColor.NavajoWhite);
    public static readonly Color2 Navy = FromKnown(KnownColor.Navy);
    public static readonly Color2 OldLace = FromKnown(KnownColor.OldLace);
    public static readonly Color2 Olive = FromKnown(KnownColor.Olive);
    public static readonly Color2 OliveDrab = FromKnown(KnownColor.OliveDrab);
    public static readonly Color2 Orange = FromKnown(KnownColor.Orange);
    public static readonly Color2 OrangeRed = FromKnown(KnownColor.OrangeRed);
    public static readonly Color2 Orchid = FromKnown(KnownColor.Orchid);
    public static readonly Color2 PaleGoldenrod = FromKnown(KnownColor.PaleGoldenrod);
    public static readonly Color2 PaleGreen = FromKnown(KnownColor.PaleGreen);
    public static readonly Color2 PaleTurquoise = FromKnown(KnownColor.PaleTurquoise);
    public static readonly Color2 PaleVioletRed = FromKnown(KnownColor.PaleVioletRed);
    public static readonly Color2 PapayaWhip = FromKnown(KnownColor.PapayaWhip);
    public static readonly Color2 PeachPuff = FromKnown(KnownColor.PeachPuff);
    public static readonly Color2 Peru = FromKnown(KnownColor.Peru);
    public static readonly Color2 Pink = FromKnown(KnownColor.Pink);
    public static readonly Color2 Plum = FromKnown(KnownColor.Plum);
    public static readonly Color2 PowderBlue = FromKnown(KnownColor.PowderBlue);
    public static readonly Color2 Purple = FromKnown(KnownColor.Purple);
    public static readonly Color2 Red = FromKnown(KnownColor.Red);
    public static readonly Color2 RosyBrown = FromKnown(KnownColor.RosyBrown);
    public static readonly Color2 RoyalBlue = FromKnown(KnownColor.RoyalBlue);
    public static readonly Color2 SaddleBrown = FromKnown(KnownColor.SaddleBrown);
    public static readonly Color2 Salmon = FromKnown(KnownColor.Salmon);
    public static readonly Color2 SandyBrown = FromKnown(KnownColor.SandyBrown);
    public static readonly Color2 SeaGreen = FromKnown(KnownColor.SeaGreen);
    public static readonly Color2 SeaShell = FromKnown(KnownColor.SeaShell);
    public static readonly Color2 Sienna = FromKnown(KnownColor.Sienna);
    public static readonly Color2 Silver = FromKnown(KnownColor.Silver);
    public static readonly Color2 SkyBlue = FromKnown(KnownColor.SkyBlue);
    public static readonly Color2 SlateBlue = FromKnown(KnownColor.SlateBlue);
    public static readonly Color2 SlateGray = FromKnown(KnownColor.SlateGray);
    public static readonly Color2 Snow = FromKnown(KnownColor.Snow);
    public static readonly Color2 SpringGreen = FromKnown(KnownColor.SpringGreen);
    public static readonly Color2 SteelBlue = FromKnown(KnownColor.SteelBlue);
    public static readonly Color2 Tan = FromKnown(KnownColor.Tan);
    public static readonly Color2 Teal = FromKnown(KnownColor.Teal);
    public static readonly Color2 Thistle = FromKnown(KnownColor.Thistle);
    public static readonly Color2 Tomato = FromKnown(KnownColor.Tomato);
    public static readonly Color2 Turquoise = FromKnown(KnownColor.Turquoise);
    public static readonly Color2 Violet = FromKnown(KnownColor.Violet);
    public static readonly Color2 Wheat = FromKnown(KnownColor.Wheat);
    /// <summary>
    /// Built from KnownColor.White, so it equals White by value although it is a separate instance.
    /// </summary>
    public static readonly Color2 htt = FromKnown(KnownColor.White);
    public static readonly Color2 WhiteSmoke = FromKnown(KnownColor.WhiteSmoke);
    public static readonly Color2 Yellow = FromKnown(KnownColor.Yellow);
    public static readonly Color2 YellowGreen = FromKnown(KnownColor.YellowGreen);
    /// <summary>
    /// Fully transparent black, the value of Empty.
    /// </summary>
    public static readonly Color2 htx = new Color2(0);
    /// <summary>
    /// The named transparent colour (white with alpha 0).
    /// </summary>
    public static readonly Color2 Transparent = FromKnown(KnownColor.Transparent);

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

    /// <summary>
    /// Every constructor ends here, so every instance has its components clamped. For example,
    /// (300, -5, 128, 64) becomes alpha 255, red 0, green 128, blue 64.
    /// </summary>
    public Color2(int alpha, int red, int green, int blue)
    {
        this.alpha = Clamp(alpha);
        this.red = Clamp(red);
        this.green = Clamp(green);
        this.blue = Clamp(blue);
    }

    /// <summary>
    /// Behaves like the four-argument constructor, clamping included, and returns a new instance on
    /// each call.
    /// </summary>
    public static Color2 FromArgb(int alpha, int red, int green, int blue)
    {
        return new Color2(alpha, red, green, blue);
    }

    /// <summary>
    /// Color.ToArgb returns 0xAARRGGBB as an int that is negative when alpha is 128 or more. The
    /// int constructor masks each byte after shifting, so a sign-extended alpha of 0xFF still comes
    /// out as 255.
    /// </summary>
    private static Color2 FromKnown(KnownColor known)
    {
        return new Color2(Color.FromKnownColor(known).ToArgb());
    }

    /// <summary>
    /// Saturates instead of wrapping: 256 gives 255, -1 gives 0, and any value in 0..255 is
    /// returned unchanged.
    /// </summary>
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

    /// <summary>
    /// Returns the alpha field, as do qvf, Base and X.
    /// </summary>
    public int GetAlpha()
    {
        return alpha;
    }

    /// <summary>
    /// Returns the alpha component, the same as GetAlpha.
    /// </summary>
    public int Base()
    {
        return alpha;
    }

    /// <summary>
    /// Returns the alpha component, the same as GetAlpha.
    /// </summary>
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

    /// <summary>
    /// Returns the red field, as do hub and Y.
    /// </summary>
    public int GetRed()
    {
        return red;
    }

    /// <summary>
    /// Returns the red component, the same as GetRed.
    /// </summary>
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

    /// <summary>
    /// Returns the green component, the same as GetGreen and huc.
    /// </summary>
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

    /// <summary>
    /// Returns the blue component, the same as GetBlue and hud.
    /// </summary>
    public int Height()
    {
        return blue;
    }

    /// <summary>
    /// True when the colour is fully opaque.
    /// </summary>
    public bool IsOpaque()
    {
        // True only when alpha is exactly 255. Every colour built by the three-argument
        // constructor passes, while Empty and Transparent, whose alpha is 0, do not.
        return alpha == 255;
    }

    /// <summary>
    /// Packs the components as 0xAARRGGBB. An alpha of 128 or more sets the sign bit, so the result
    /// is negative; opaque white, for example, gives -1. Equals, GetHashCode and == all rely on
    /// this value.
    /// </summary>
    private int ToArgb()
    {
        return (alpha << 24) | (red << 16) | (green << 8) | blue;
    }

    /// <summary>
    /// Converts to System.Drawing.Color. The components are already in 0..255, so Color.FromArgb
    /// receives values in its accepted range.
    /// </summary>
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
        // Both alphas are scaled to fractions in 0..1 before blending.
        double fa = foreground.alpha / 255d;
        double ba = background.alpha / 255d;
        // The result's coverage is the foreground alpha plus the part of the background that shows
        // through. Example: a foreground with alpha 128 over an opaque background gives fa of
        // about 0.502, so a = 0.502 + 1 × 0.498 = 1, and the result is opaque.
        double a = fa + ba * (1d - fa);
        // a can reach zero only when both alphas are zero. Returning here keeps the channel sums
        // from being divided by zero, and the result equals Empty by value.
        if (a <= 0d)
        {
            return new Color2(0, 0, 0, 0);
        }
        // Each channel is the alpha-weighted sum divided by a, which gives an unpremultiplied
        // result, and the new alpha is a × 255 rounded. Continuing the example with foreground red
        // 255 over background red 0: (255 × 0.502 + 0) / 1 rounds to 128.
        return new Color2(
            (int)Math.Round(a * 255d),
            (int)Math.Round((foreground.red * fa + background.red * ba * (1d - fa)) / a),
            (int)Math.Round((foreground.green * fa + background.green * ba * (1d - fa)) / a),
            (int)Math.Round((foreground.blue * fa + background.blue * ba * (1d - fa)) / a));
    }

    /// <summary>
    /// The as cast gives null for null or for an object of another type, and either case returns
    /// false. Otherwise the packed values decide, so separate instances with equal components are
    /// equal.
    /// </summary>
    public override bool Equals(object obj)
    {
        Color2 other = obj as Color2;
        return other != null && other.ToArgb() == ToArgb();
    }

    /// <summary>
    /// Returns the packed value, which keeps hashing consistent with Equals: equal colours always
    /// get equal hashes.
    /// </summary>
    public override int GetHashCode()
    {
        return ToArgb();
    }

    /// <summary>
    /// The reference check comes first and also covers two null operands, which count as equal.
    /// </summary>
    public static bool operator ==(Color2 left, Color2 right)
    {
        if (ReferenceEquals(left, right))
        {
            return true;
        }
        // When exactly one side is null the colours are unequal, and this return means ToArgb is
        // never called on a null reference.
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
