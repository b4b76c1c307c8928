/*
 * Writes a markup document through MarkupWriter: either just the root element with its fixed
 * attributes, or the root followed by three groups for a size, its side-order choice and an
 * approximation flag. Names and attribute values come from StringTable lookups, except the size
 * value from MediaSizeConverter and the two converted numbers. The Begin helpers open an element
 * with one attribute and leave it open, so each group method closes what it opened with EndElement
 * before the next group starts, and EndDocument comes only after the last group.
 */
using System.Linq;
using System.Drawing;

/// <summary>
/// Element order is fixed by call order. Each BeginFirstElement, BeginSecondElement and
/// BeginThirdElement call must be matched by an EndElement(), and EndDocument() comes last.
/// </summary>
internal static class DocumentWriter
{
    /// <summary>
    /// Call order here sets element order in the output: root, size, size type, then approximation.
    /// </summary>
    public static void WriteSizedDocument(MarkupWriter writer, SizeF size, bool withPxApproximation)
    {
        WriteRoot(writer);
        WriteSize(writer, size);
        WriteSizeType(writer, size);
        WriteApproximation(writer, withPxApproximation);

        writer.EndDocument();
    }

    public static void WriteDocumentFrame(MarkupWriter writer)
    {
        WriteRoot(writer);
        writer.EndDocument();
    }

    private static void WriteRoot(MarkupWriter writer)
    {
        // The root start is left open here so the groups written afterwards land inside it until
        // EndDocument.
        writer.StartRootElement(StringTable.Lookup(-823217141));
        writer.WriteAttribute(StringTable.Lookup(-823270282), StringTable.Lookup(-823350412));
        writer.WriteAttribute(StringTable.Lookup(-823217103), StringTable.Lookup(-823217119));
        writer.WriteAttribute(StringTable.Lookup(-823324520), StringTable.Lookup(-823324536));
        writer.WriteAttribute(StringTable.Lookup(-823217008), StringTable.Lookup(-823217024));
        writer.WriteAttribute(StringTable.Lookup(-823216807), StringTable.Lookup(-823216822));
        writer.WriteAttribute(StringTable.Lookup(-823216673), StringTable.Lookup(-823216689));
    }

    private static void WriteSize(MarkupWriter writer, SizeF size)
    {
        // The comparison is strict, so a square size takes the false branch.
        bool isOrientationPortrait = size.Width > size.Height;
        // With the next line this always puts the smaller side in xEmu and the larger in yEmu; for
        // example, 29.7 by 21 gives xEmu from 21 and yEmu from 29.7, and 21 by 29.7 gives the same
        // pair.
        int xEmu = isOrientationPortrait ? UnitConverter.CentimetresToRoundedUnits((double)size.Height) : UnitConverter.CentimetresToRoundedUnits((double)size.Width);
        int yEmu = isOrientationPortrait ? UnitConverter.CentimetresToRoundedUnits((double)size.Width) : UnitConverter.CentimetresToRoundedUnits((double)size.Height);

        BeginFirstElement(writer, StringTable.Lookup(-823216705));
        BeginSecondElement(writer, MediaSizeConverter.Convert(size));
        BeginThirdElement(writer, StringTable.Lookup(-823216729));
        WriteValueElement(writer, StringTable.Lookup(-823215538), xEmu.ToString());
        writer.EndElement();
        BeginThirdElement(writer, StringTable.Lookup(-823215496));
        WriteValueElement(writer, StringTable.Lookup(-823215538), yEmu.ToString());
        writer.EndElement();
        // These two close the second and first elements opened above, innermost first, matching
        // the Begin calls in reverse.
        writer.EndElement();
        writer.EndElement();
    }

    private static void WriteSizeType(MarkupWriter writer, SizeF size)
    {
        bool isOrientationPortrait = size.Width > size.Height;
        BeginFirstElement(writer, StringTable.Lookup(-823215518));
        // Uses the same strict test as WriteSize, so the chosen value agrees with the side order
        // written there.
        BeginSecondElement(writer, isOrientationPortrait ? StringTable.Lookup(-823215567) : StringTable.Lookup(-823215612));
        writer.EndElement();
        writer.EndElement();
    }

    private static void WriteApproximation(MarkupWriter writer, bool withPxApproximation)
    {
        // The flag only picks which lookup names the outer element; the inner element is the same
        // either way.
        BeginFirstElement(writer, withPxApproximation ? StringTable.Lookup(-823215413) : StringTable.Lookup(-823215395));
        BeginSecondElement(writer, StringTable.Lookup(-823215376));
        writer.EndElement();
        writer.EndElement();
    }

    /// <summary>
    /// Leaves the element open; the caller adds children and closes it with EndElement().
    /// </summary>
    private static void BeginFirstElement(MarkupWriter writer, string value)
    {
        writer.StartElement(StringTable.Lookup(-823215457));
        writer.WriteAttribute(StringTable.Lookup(-823266427), value);
    }

    private static void BeginSecondElement(MarkupWriter writer, string value)
    {
        writer.StartElement(StringTable.Lookup(-823215479));
        writer.WriteAttribute(StringTable.Lookup(-823266427), value);
    }

    private static void BeginThirdElement(MarkupWriter writer, string value)
    {
        writer.StartElement(StringTable.Lookup(-823215432));
        writer.WriteAttribute(StringTable.Lookup(-823266427), value);
    }

    /// <summary>
    /// Self-contained: opens, sets one attribute and text, then closes, so callers need no matching
    /// EndElement().
    /// </summary>
    private static void WriteValueElement(MarkupWriter writer, string format, string value)
    {
        writer.StartElement(StringTable.Lookup(-823215453));
        writer.WriteAttribute(StringTable.Lookup(-823324281), format);
        writer.WriteText(value);
        writer.EndElement();
    }

}
