using System.Drawing.Drawing2D;
using Aspose.Xps.XpsModel;

/// <summary>
/// Gives values as the text markup attributes carry.
/// </summary>
internal static class EnumConverter
{
    /// <summary>
    /// The tile mode a wrap mode stands for, by the name the markup writer uses for tile modes:
    /// Clamp draws the image once, which is the tile mode None.
    /// </summary>
    internal static string ToValue(WrapMode wrapMode)
    {
        XpsTileMode tileMode;
        switch (wrapMode)
        {
            case WrapMode.Tile:
                tileMode = XpsTileMode.Tile;
                break;
            case WrapMode.TileFlipX:
                tileMode = XpsTileMode.FlipX;
                break;
            case WrapMode.TileFlipY:
                tileMode = XpsTileMode.FlipY;
                break;
            case WrapMode.TileFlipXY:
                tileMode = XpsTileMode.FlipXY;
                break;
            default:
                tileMode = XpsTileMode.None;
                break;
        }
        return System.Enum.GetName(typeof(XpsTileMode), tileMode);
    }

    internal static string ToValue(float value)
    {
        return NumberFormatter2.FormatFloat(value);
    }
}
