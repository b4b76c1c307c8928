/*
 * Holds raster-output settings shared by the PNG, JPEG, BMP and TIFF option classes: a resolution
 * that defaults to 96, an optional list of page numbers, and GDI+ smoothing, text-hinting and
 * interpolation modes preset to high-quality values. The format itself lives in the SaveOptions
 * base and is set by each subclass constructor. GetMimeType and GetNativeFormat both switch on
 * that format to translate it for the writer. A format other than those four makes either method
 * throw ArgumentException with a formatted message.
 */
using System;

using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;

namespace Aspose.Xps
{
    public abstract class ImageSaveOptions : SaveOptions
    {
        /// <summary>
        /// Null unless a caller assigns it. The array reference is stored as given, so later edits
        /// to the caller's array show through here.
        /// </summary>
        private int[] pageNumbers;

        private float resolution = 96f;

        private SmoothingMode smoothingMode = SmoothingMode.HighQuality;

        private TextRenderingHint textRenderingHint = TextRenderingHint.AntiAliasGridFit;

        private InterpolationMode interpolationMode = InterpolationMode.HighQualityBicubic;

        public ImageSaveOptions()
        {
        }

        /// <summary>
        /// Stored without validation, so zero or negative values are accepted here.
        /// </summary>
        public float Resolution
        {
            get
            {
                return this.resolution;
            }
            set
            {
                this.resolution = value;
            }
        }

        public int[] PageNumbers
        {
            get
            {
                return this.pageNumbers;
            }
            set
            {
                this.pageNumbers = value;
            }
        }

        public SmoothingMode SmoothingMode
        {
            get
            {
                return this.smoothingMode;
            }
            set
            {
                this.smoothingMode = value;
            }
        }

        public TextRenderingHint TextRenderingHint
        {
            get
            {
                return this.textRenderingHint;
            }
            set
            {
                this.textRenderingHint = value;
            }
        }

        public InterpolationMode InterpolationMode
        {
            get
            {
                return this.interpolationMode;
            }
            set
            {
                this.interpolationMode = value;
            }
        }

        /// <summary>
        /// Maps the format to a MIME string taken from the shared string table. Each lookup key
        /// must stay paired with its format.
        /// </summary>
        internal string GetMimeType()
        {
			switch (this.GetFormat())
			{
				case ExportFormat.Png:
					return StringTable.Lookup(-823325549);
				case ExportFormat.Jpeg:
					return StringTable.Lookup(-823325327);
				case ExportFormat.Bmp:
					return StringTable.Lookup(-823325454);
				case ExportFormat.Tiff:
					return StringTable.Lookup(-823325526);
				default:
					throw new ArgumentException(string.Format(StringTable.Lookup(-823228045), this.GetFormat()));
			}
		}

		
		/// <summary>
		/// Uses the same switch as GetMimeType but returns the matching ImageFormat2 value. Both
		/// switches must list the same formats to stay consistent.
		/// </summary>
		internal ImageFormat2 GetNativeFormat()
		{
			switch (this.GetFormat())
			{
				case ExportFormat.Png:
					return ImageFormat2.Png;
				case ExportFormat.Jpeg:
					return ImageFormat2.Jpeg;
				case ExportFormat.Bmp:
					return ImageFormat2.Bmp;
				case ExportFormat.Tiff:
					return ImageFormat2.Tiff;
				default:
					throw new ArgumentException(string.Format(StringTable.Lookup(-823228045), this.GetFormat()));
			}
		}
	}
}
