/*
 * Renders a choice field as a page element. The constructor copies the field's selected index,
 * items and font, widens the bounds, then builds an appearance image stream showing the selected
 * item. WriteBody emits the item list, the selected value, the font and color description, and a
 * dictionary that references the appearance. WriteFooter then writes the appearance object itself.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
namespace Aspose.Xps
{
    internal sealed class PdfTextBlock : RenderableElement
    {
        private readonly int selectedIndex;
        private readonly List<string> options;
        private ImageResource appearance;
        private readonly FontInfo font;
        private readonly Color2 color = Color2.Black;
        internal PdfTextBlock(ParentContext parent, ArcOperation field)
            : base(parent, field)
        {
            selectedIndex = field.GetSelectedIndex();
            options = field.GetItems();
            font = field.GetFont();
            // AdjustBounds must run before CreateAppearance, because the appearance rectangle
            // takes its size from the adjusted bounds.
            AdjustBounds();
            CreateAppearance();
        }
        protected override LevelKind GetContentType()
        {
            return LevelKind.Choice;
        }
        protected override int GetHiddenFlag()
        {
            // Adds the 131072 bit to whatever flags the base class reports.
            return 131072 | base.GetHiddenFlag();
        }
        protected override void WriteBody(ContentWriter writer)
        {
            writer.Write(StringTable.Lookup(-823297743));
            for (int i = 0; i < options.Count; i++)
            {
                writer.Write(writer.FormatString(options[i]));
                writer.WriteSpace();
            }
            writer.Write(StringTable.Lookup(-823263753));
            // selectedIndex must be a valid index into options; the List indexer throws
            // ArgumentOutOfRangeException otherwise, here and in the appearance stream.
            writer.WriteEntry(StringTable.Lookup(-823297756), options[selectedIndex], true);
            writer.WriteEntry(StringTable.Lookup(-823297569), this.DescribeElement(font, color), false);
            writer.Write(StringTable.Lookup(-823297686));
            writer.BeginDictionary();
            writer.WriteToken(StringTable.Lookup(-823297170));
            // The appearance is only referenced here; WriteFooter writes its content.
            writer.WriteToken(appearance.GetReference());
            writer.EndDictionary();
        }
        protected override void WriteFooter(ContentWriter writer)
        {
            appearance.WriteTo(writer);
        }
        private void AdjustBounds()
        {
            RectangleF bounds = GetBounds();
            // Grows the box 10 units right and 2 units down, clamped to the owner's size. A right
            // edge of 100 on an owner 105 wide becomes 105, not 110.
            float right = bounds.Right + 10f;
            bounds = GetBounds();
            float bottom = bounds.Bottom + 2f;
            if (bottom > owner.GetHeight())
            {
                bottom = owner.GetHeight();
            }
            if (right > owner.GetWidth())
            {
                right = owner.GetWidth();
            }
            bounds = GetBounds();
            float left = bounds.Left;
            bounds = GetBounds();
            this.SetBounds(RectangleF.FromLTRB(left, bounds.Top, right, bottom));
        }
        private void CreateAppearance()
        {
            appearance = new ImageResource(SettingsProvider);
            appearance.Bounds(new RectangleF(0f, 0f, GetBounds().Width, GetBounds().Height));
            appearance.ImageStream(BuildAppearanceStream());
        }
        private MemoryStream BuildAppearanceStream()
        {
            MemoryStream stream = new MemoryStream();
            NumberFormatter formatter = new NumberFormatter(stream);
            // The appearance rectangle starts at 0,0 with the field's width and height;
            // CreateAppearance sets it before this stream is built.
            RenderableElement.WriteRectangle(formatter, appearance.Bounds());
            RenderableElement.WriteStart(formatter);
            RenderableElement.WriteColor(formatter, color);
            StyledFontBase fontResource = this.WriteReference(formatter, font);
            // Vertical offset written before the 0,0 pair: a height of 20 with font size 12 gives
            // 7.
            RenderableElement.WriteNumber(formatter, GetBounds().Height - font.GetSize() - 1f);
            RenderableElement.WritePair(formatter, 0f, 0f);
            RenderableElement.WriteNamedResource(formatter, options[selectedIndex], fontResource);
            RenderableElement.WriteEnd(formatter);
            return stream;
        }
    }
}
