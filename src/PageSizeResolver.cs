/*
 * Maps an output kind and a page-size choice to pixel dimensions. Only image output with one of
 * three A4 sizes is supported; every other combination throws NotSupportedException.
 */
using Aspose.Xps;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

internal sealed class PageSizeResolver
{
    private readonly ImagePageSize dimension;
    private readonly PageOutputKind output;

    public PageSizeResolver(PageOutputKind output, ImagePageSize dimension)
    {
        this.output = output;
        this.dimension = dimension;
    }

    public SizeF GetPageSize()
    {
        PageOutputKind format = output;
        switch (format)
        {
            case PageOutputKind.Image:
                switch (dimension)
                {
                    // A4 is 210 by 297 mm, about 8.268 by 11.693 inches. At 72 dpi that rounds to
                    // 595 by 842 and at 300 dpi to 2480 by 3508, and 600 dpi doubles the 300 dpi
                    // values.
                    case ImagePageSize.A4_72dpi:
                        return new SizeF(595, 842);
                    case ImagePageSize.A4_300dpi:
                        return new SizeF(2480, 3508);
                    case ImagePageSize.A4_600dpi:
                        return new SizeF(4960, 7016);
                    default:
                        throw new NotSupportedException();
                }
        }
        throw new NotSupportedException();
    }
}
