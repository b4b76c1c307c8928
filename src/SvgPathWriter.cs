/*
 * Writes the entries of the base ImageData2.tx as one string of ';'-separated items. Each item is
 * an optional prefix taken from the qfj item, followed by up to three values expressed as
 * percentages of a given total. FormatPercent does the scaling and formatting with a culture
 * chosen from StringTable. writeRepeat, set at construction, decides whether the prefixes are
 * written.
 */
using SysCulture = System.Globalization.CultureInfo;

internal sealed class SvgPathWriter : ImageData2.tx
{
    private bool writeRepeat;

    #region Constructors and Destructors
    internal SvgPathWriter(ImageData2 a, int b, bool c)
        : base(a, b)
    {
        writeRepeat = c;
    }
    #endregion

    #region Static Fields
    private static SysCulture culture = new SysCulture(StringTable.Lookup(-823304438));

    /// <summary>
    /// Scales a to a percentage of num, rounded to 4 decimals: a = 25 and num = 200 give 12.5. A
    /// num of 0 gives a non-finite value.
    /// </summary>
    private static string FormatPercent(float a, float num)
    {
        string text = System.Math.Round((double)(a * 100f / num), 4).ToString(StringTable.Lookup(-823287829), culture);
        return text;
    }
    #endregion

    #region Methods
    internal string FormatPathData(float num)
    {
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        for (int num2 = 0; num2 < this.fhc(); num2++)
        {
            ImageData2.tz item = this.qfj(num2);
            if (this.writeRepeat && item != null)
            {
                // The parenthesised part is written when fhr() or fhs() isn't 1, and fhs() is
                // added only when it isn't 1. fht() follows when it is 0 or more.
                if (item.fhr() != 1 || item.fhs() != 1)
                {
                    builder.Append(StringTable.Lookup(-823263761) + item.fhr());
                    if (item.fhs() != 1)
                        builder.Append(StringTable.Lookup(-823327098) + item.fhs());
                    builder.Append(')');
                }
                if (item.fht() > -1)
                    builder.Append(item.fht());
            }
            float num3 = this.qfi(num2);
            float num4 = this.fhd(num2);
            float num5 = this.fhe(num2);
            // The first value counts as present when it is 0 or more, the other two when nonzero.
            // A missing value is replaced by ',' only when a later value is present, which keeps
            // the positions aligned. For example, -1, 0, 50 writes ',' twice before the third
            // value.
            if (num3 >= 0f)
            {
                builder.Append(StringTable.Lookup(-823271714) + FormatPercent(num3, num));
            }
            else if (!num4.Equals(0f) || !num5.Equals(0f))
            {
                builder.Append(',');
            }
            if (!num4.Equals(0f))
            {
                builder.Append(StringTable.Lookup(-823271714) + FormatPercent(num4, num));
            }
            else if (!num5.Equals(0f))
            {
                builder.Append(',');
            }
            if (!num5.Equals(0f))
            {
                builder.Append(StringTable.Lookup(-823271714) + FormatPercent(num5, num));
            }
            builder.Append(';');
        }
        // TrimEnd removes every trailing ';', so empty items at the end vanish along with the
        // final separator.
        return builder.ToString().TrimEnd(new char[]
                                              {';'});
    }
    #endregion
}
