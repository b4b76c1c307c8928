using System;
using Aspose.Rendering;

internal sealed class JumpTypeConverter : EnumConverterBase
{
    /// <summary>
    /// Parses a jump type.
    /// </summary>
    /// <param name="jumpString">String jump.</param>
    /// <returns></returns>
    protected override Enum Parse(string jumpString)
    {
        // Matching ignores case. "UNKNOWN" maps to PageNum, while FormatJumpType writes PageNum as
        // "PageNum", which this parser also accepts.
        string s = jumpString.ToUpper();
        switch (s)
        {
            case "LSS":
                return ApsJumpType.LastSlideViewed;
            case "NONE":
                return ApsJumpType.NoJump;
            case "EOS":
                return ApsJumpType.EndShow;
            case "NEXT":
                return ApsJumpType.NextPage;
            case "PREV":
                return ApsJumpType.PreviousPage;
            case "LAST":
                return ApsJumpType.LastPage;
            case "FIRST":
                return ApsJumpType.FirstPage;
            case "UNKNOWN":
            case "PAGENUM":
                return ApsJumpType.PageNum;
        }
        // An unrecognised string throws rather than falling back to a default.
        throw new ArgumentException();
    }

    /// <summary>
    /// Formats the jump value.
    /// </summary>
    /// <param name="apsJumpType">Aps jump type.</param>
    /// <returns></returns>
    protected override string Format(Enum apsJumpType)
    {
        // Output strings use mixed case. Parsing upper-cases its input, so most of them read back
        // to the same value.
        switch ((ApsJumpType)apsJumpType)
        {
            case ApsJumpType.NoJump:
                return "None";
            case ApsJumpType.NextPage:
                return "Next";
            case ApsJumpType.PreviousPage:
                return "Prev";
            case ApsJumpType.FirstPage:
                return "First";
            case ApsJumpType.LastPage:
                return "Last";
            case ApsJumpType.LastSlideViewed:
                return "LSS";
            case ApsJumpType.EndShow:
                return "EOS";
            case ApsJumpType.PageNum:
                return "PageNum";
            default:
                // Any value not listed above, including one cast from an unrelated enum, throws.
                throw new ArgumentException();
        }
    }
}
