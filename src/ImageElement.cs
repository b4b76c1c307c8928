/*
 * Places an image inside its margins and encodes it into a single tile holding the image's bytes
 * in the image's own format. Size adds the margins to the image size on both axes, and Parts
 * returns that tile as the element's only content node.
 */
using System.Drawing;
using System.IO;


internal sealed class ImageElement : ImageElementBase
{
    private readonly System.Drawing.Image picture;
    private ImageTile tile;

    public ImageElement(Image p, Insets m)
    {
        this.picture = p;
        this.Margins = m;
    }

    public override System.Drawing.SizeF Size
    {
        get
        {
            return new System.Drawing.SizeF(
                this.picture.Size.Width + this.Margins.Left + this.Margins.Right,
                this.picture.Size.Height + this.Margins.Top + this.Margins.Bottom);
        }
    }

    public override ContentNode[] Parts()
    {
        return new ContentNode[]{ EncodeImage() };
    }

    public ImageTile EncodeImage()
    {
        // The tile is built once and cached, so its position comes from Location at the first
        // call; moving the element afterwards does not move the tile.
        if (tile == null)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                this.picture.Save(ms, this.picture.RawFormat);
                ms.Flush();

                // Offsets by the left and top margins: Location (10, 20) with left 5 and top 3
                // gives (15, 23).
                PointF loc = new PointF(
                    this.Location.X + this.Margins.Left,
                    this.Location.Y + this.Margins.Top);

                // ToArray copies only the written length, unlike GetBuffer, whose array can extend
                // past it.
                tile = new ImageTile(loc, this.picture.Size, ms.ToArray());
            }
        }

        return tile;
    }
}
