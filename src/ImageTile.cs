using System;
using System.Drawing;

/// <summary>
/// A raster image placed on the page: encoded bytes drawn into the rectangle at qui() of size
/// quj(), with an optional source crop (GetCrop), link area (GetLink) and transform (GetTransform).
/// </summary>
[Serializable]
internal sealed class ImageTile : ContentNode
{
    private PointF location;
    private SizeF size;
    private readonly byte[] data;
    private readonly ImageData crop;
    private readonly AffineMatrix2 transform;
    private ClipRegion link;

    public ImageTile(PointF location, SizeF size, byte[] data) : this(location, size, data, null, null)
    {
    }

    public ImageTile(PointF location, SizeF size, byte[] data, ImageData crop, AffineMatrix2 transform)
    {
        this.location = location;
        this.size = size;
        this.data = data;
        this.crop = crop;
        this.transform = transform;
    }

    public override void Render(ElementVisitor visitor)
    {
        visitor.Enter(this);
    }

    /// <summary>Top-left corner, in page units.</summary>
    public PointF GetLocation()
    {
        return location;
    }

    public void SetLocation(PointF value)
    {
        location = value;
    }

    /// <summary>Drawn size, in page units.</summary>
    public SizeF GetSize()
    {
        return size;
    }

    public void SetSize(SizeF value)
    {
        size = value;
    }

    /// <summary>The area the image covers.</summary>
    public RectangleF GetBounds()
    {
        return new RectangleF(location, size);
    }

    /// <summary>The encoded image bytes.</summary>
    public byte[] GetData()
    {
        return data;
    }

    /// <summary>Part of the image to draw, in image pixels; null draws all of it.</summary>
    public ImageData GetCrop()
    {
        return crop;
    }

    public ClipRegion GetLink()
    {
        return link;
    }

    public void SetLink(ClipRegion value)
    {
        link = value;
    }

    /// <summary>Transform applied before drawing; null for none.</summary>
    public AffineMatrix2 GetTransform()
    {
        return transform;
    }
}
