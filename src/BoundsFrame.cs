/*
 * Draws and describes a two-state check box. The constructor builds two appearance images sized to
 * the element's bounds: a plain rectangle for the off state, and a rectangle with a cross for the
 * on state. WriteBody emits a nested dictionary that references both images and names the current
 * state. WriteFooter then writes the images themselves.
 */
using System.Drawing;
using System.IO;

internal sealed class BoundsFrame : RenderableElement
{
    private readonly bool isChecked;
    private ImageResource checkedAppearance;
    private ImageResource uncheckedAppearance;

    /// <summary>
    /// CreateAppearances reads GetBounds and SettingsProvider from the base class, so the call must
    /// stay after the base constructor has run.
    /// </summary>
    internal BoundsFrame(ParentContext parent, CheckBoxData data) : base(parent, data)
    {
        isChecked = data.IsChecked();
        this.CreateAppearances();
    }

    protected override LevelKind GetContentType()
    {
        return LevelKind.None;
    }

    protected override void WriteBody(ContentWriter writer)
    {
        // This extra entry is written only when the box is checked.
        if (isChecked)
        {
            writer.WriteEntry(StringTable.Lookup(-823297723), isChecked ? StringTable.Lookup(-823297680) : StringTable.Lookup(-823297665));
        }
        // The inner dictionary maps each of two state names to the reference of its image. The
        // entry written after the dictionaries picks one of those same names from isChecked.
        writer.WriteToken(StringTable.Lookup(-823297686));
        writer.BeginDictionary();
        writer.WriteToken(StringTable.Lookup(-823297170));
        writer.BeginDictionary();
        writer.WriteToken(StringTable.Lookup(-823297665));
        writer.WriteToken(uncheckedAppearance.GetReference());
        writer.WriteToken(StringTable.Lookup(-823297680));
        writer.WriteToken(checkedAppearance.GetReference());
        writer.EndDictionary();
        writer.EndDictionary();
        writer.WriteEntry(StringTable.Lookup(-823297764), isChecked ? StringTable.Lookup(-823297680) : StringTable.Lookup(-823297665));
    }

    protected override void WriteFooter(ContentWriter writer)
    {
        // The images are written after the body, so the references written there point at objects
        // that are present in the output.
        checkedAppearance.WriteTo(writer);
        uncheckedAppearance.WriteTo(writer);
    }

    private void CreateAppearances()
    {
        // Each appearance uses the field's size with its origin at (0,0). For example, a field at
        // (50,100) sized 12x12 gives the box (0,0,12,12).
        RectangleF bounds = new RectangleF(0f, 0f, GetBounds().Width, GetBounds().Height);
        uncheckedAppearance = new ImageResource(SettingsProvider);
        uncheckedAppearance.Bounds(bounds);
        uncheckedAppearance.ImageStream(new MemoryStream());
        RenderableElement.WriteRectangle(new NumberFormatter(uncheckedAppearance.ImageStream()), uncheckedAppearance.Bounds());
        checkedAppearance = new ImageResource(SettingsProvider);
        checkedAppearance.Bounds(bounds);
        checkedAppearance.ImageStream(new MemoryStream());
        NumberFormatter formatter = new NumberFormatter(checkedAppearance.ImageStream());
        RenderableElement.WriteRectangle(formatter, bounds);
        WriteCross(formatter, bounds);
    }

    /// <summary>
    /// Draws the two diagonals of the bounds, first left-top to right-bottom and then left-bottom
    /// to right-top. Each point is written as two numbers separated by a space, between tokens
    /// taken from the string table.
    /// </summary>
    private static void WriteCross(NumberFormatter formatter, RectangleF bounds)
    {
        formatter.Write(StringTable.Lookup(-823297770));
        formatter.Write(bounds.Left);
        formatter.WriteSpace();
        formatter.Write(bounds.Top);
        formatter.Write(StringTable.Lookup(-823297781));
        formatter.Write(bounds.Right);
        formatter.WriteSpace();
        formatter.Write(bounds.Bottom);
        formatter.Write(StringTable.Lookup(-823297731));
        formatter.Write(bounds.Left);
        formatter.WriteSpace();
        formatter.Write(bounds.Bottom);
        formatter.Write(StringTable.Lookup(-823297781));
        formatter.Write(bounds.Right);
        formatter.WriteSpace();
        formatter.Write(bounds.Top);
        formatter.Write(StringTable.Lookup(-823297731));
    }
}
