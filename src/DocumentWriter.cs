using System.Linq;
using System.Drawing;

/// <summary>
/// Element order is fixed by call order. Each BeginFirstElement, BeginSecondElement and
/// BeginThirdElement call must be matched by an argument-less fjo(), and qgk() comes last.
/// </summary>
internal static class DocumentWriter
{
    /// <summary>
    /// Root first, then size, size type and approximation; reordering changes the output layout.
    /// </summary>
    public static void WriteSizedDocument(ElementWriter3 writer, SizeF size, bool withPxApproximation)
    {
        WriteRoot(writer);
        WriteSize(writer, size);
        WriteSizeType(writer, size);
        WriteApproximation(writer, withPxApproximation);

        writer.qgk();
    }

    public static void WriteDocumentFrame(ElementWriter3 writer)
    {
        WriteRoot(writer);
        writer.qgk();
    }

    private static void WriteRoot(ElementWriter3 writer)
    {
        writer.fjn(StringTable.Lookup(-823217141));
        writer.fjp(StringTable.Lookup(-823270282), StringTable.Lookup(-823350412));
        writer.fjp(StringTable.Lookup(-823217103), StringTable.Lookup(-823217119));
        writer.fjp(StringTable.Lookup(-823324520), StringTable.Lookup(-823324536));
        writer.fjp(StringTable.Lookup(-823217008), StringTable.Lookup(-823217024));
        writer.fjp(StringTable.Lookup(-823216807), StringTable.Lookup(-823216822));
        writer.fjp(StringTable.Lookup(-823216673), StringTable.Lookup(-823216689));
    }

    private static void WriteSize(ElementWriter3 writer, SizeF size)
    {
        // When width exceeds height the sides are swapped, so xEmu always gets the shorter side.
        // For example, 29.7 x 21 gives xEmu from 21 and yEmu from 29.7; a square keeps its order.
        bool isOrientationPortrait = size.Width > size.Height;
        int xEmu = isOrientationPortrait ? UnitConverter.CentimetresToRoundedUnits((double)size.Height) : UnitConverter.CentimetresToRoundedUnits((double)size.Width);
        int yEmu = isOrientationPortrait ? UnitConverter.CentimetresToRoundedUnits((double)size.Width) : UnitConverter.CentimetresToRoundedUnits((double)size.Height);

        BeginFirstElement(writer, StringTable.Lookup(-823216705));
        BeginSecondElement(writer, MediaSizeConverter.Convert(size));
        BeginThirdElement(writer, StringTable.Lookup(-823216729));
        WriteValueElement(writer, StringTable.Lookup(-823215538), xEmu.ToString());
        // Closes the third-level element opened just before; lines 120 and 121 then close the
        // second and first levels in reverse order.
        writer.fjo();
        BeginThirdElement(writer, StringTable.Lookup(-823215496));
        WriteValueElement(writer, StringTable.Lookup(-823215538), yEmu.ToString());
        writer.fjo();
        writer.fjo();
        writer.fjo();
    }

    private static void WriteSizeType(ElementWriter3 writer, SizeF size)
    {
        // Uses the same comparison as WriteSize so the written type agrees with the swapped sides.
        bool isOrientationPortrait = size.Width > size.Height;
        BeginFirstElement(writer, StringTable.Lookup(-823215518));
        BeginSecondElement(writer, isOrientationPortrait ? StringTable.Lookup(-823215567) : StringTable.Lookup(-823215612));
        writer.fjo();
        writer.fjo();
    }

    private static void WriteApproximation(ElementWriter3 writer, bool withPxApproximation)
    {
        BeginFirstElement(writer, withPxApproximation ? StringTable.Lookup(-823215413) : StringTable.Lookup(-823215395));
        BeginSecondElement(writer, StringTable.Lookup(-823215376));
        writer.fjo();
        writer.fjo();
    }

    /// <summary>
    /// Leaves the element open; the caller adds children and closes it with fjo().
    /// </summary>
    private static void BeginFirstElement(ElementWriter3 writer, string value)
    {
        writer.fjo(StringTable.Lookup(-823215457));
        writer.fjp(StringTable.Lookup(-823266427), value);
    }

    private static void BeginSecondElement(ElementWriter3 writer, string value)
    {
        writer.fjo(StringTable.Lookup(-823215479));
        writer.fjp(StringTable.Lookup(-823266427), value);
    }

    private static void BeginThirdElement(ElementWriter3 writer, string value)
    {
        writer.fjo(StringTable.Lookup(-823215432));
        writer.fjp(StringTable.Lookup(-823266427), value);
    }

    /// <summary>
    /// Self-contained: opens, sets one attribute and text, then closes, so callers need no matching
    /// fjo().
    /// </summary>
    private static void WriteValueElement(ElementWriter3 writer, string format, string value)
    {
        writer.fjo(StringTable.Lookup(-823215453));
        writer.fjp(StringTable.Lookup(-823324281), format);
        writer.fjt(value);
        writer.fjo();
    }

}
