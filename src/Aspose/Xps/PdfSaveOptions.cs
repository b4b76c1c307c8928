/*
 * Collects PDF export settings and turns them into a NativeSaveOptions for the renderer through
 * ToNativeOptions. The constructor marks the format as PDF in the SaveOptions base. Compliance and
 * the digital signature are reachable only through internal getter and setter pairs, while the
 * rest are public properties. Only JpegQuality is range-checked. Each enum is converted to its
 * core counterpart by member name, so paired enums must keep identical names.
 */
using System;

using Aspose.Rendering.Pdf;

namespace Aspose.Xps
{
	public class PdfSaveOptions : SaveOptions
	{
		/// <summary>
		/// Zero by default and passed to the native options unchanged.
		/// </summary>
		private int outlineTreeHeight;

		/// <summary>
		/// Starts at 1 rather than the int default of zero.
		/// </summary>
		private int outlineTreeExpansionLevel = 1;

		private PdfTextCompression textCompression = PdfTextCompression.Flate;

		/// <summary>
		/// Stays at the enum's zero value unless set.
		/// </summary>
		private PdfImageCompression imageCompression;

		/// <summary>
		/// Defaults to 95; the setter keeps it within 0 to 100.
		/// </summary>
		private int jpegQuality = 95;

		private PdfCompliance compliance;

		private PdfEncryptionDetails encryptionDetails;

		private PdfDigitalSignature signature;

		public PdfSaveOptions()
		{
			this.SetFormat(ExportFormat.Pdf);
		}

		public int OutlineTreeHeight
		{
			get
			{
				return this.outlineTreeHeight;
			}
			set
			{
				this.outlineTreeHeight = value;
			}
		}

		public int OutlineTreeExpansionLevel
		{
			get
			{
				return this.outlineTreeExpansionLevel;
			}
			set
			{
				this.outlineTreeExpansionLevel = value;
			}
		}

		public PdfTextCompression TextCompression
		{
			get
			{
				return this.textCompression;
			}
			set
			{
				this.textCompression = value;
			}
		}

		public PdfImageCompression ImageCompression
		{
			get
			{
				return this.imageCompression;
			}
			set
			{
				this.imageCompression = value;
			}
		}

		public int JpegQuality
		{
			get
			{
				return this.jpegQuality;
			}
			set
			{
				// Both ends are inclusive: 0 and 100 are accepted, while -1 or 101 throw
				// ArgumentException before the field changes.
				if (value < 0 || value > 100)
				{
					throw new ArgumentException(StringTable.Lookup(-823226090));
				}
				this.jpegQuality = value;
			}
		}

		
		internal PdfCompliance GetCompliance()
		{
			return this.compliance;
		}

		
		internal void SetCompliance(PdfCompliance value)
		{
			this.compliance = value;
		}

		public PdfEncryptionDetails EncryptionDetails
		{
			get
			{
				return this.encryptionDetails;
			}
			set
			{
				this.encryptionDetails = value;
			}
		}

		
		internal PdfDigitalSignature GetSignature()
		{
			return this.signature;
		}

		
		internal void SetSignature(PdfDigitalSignature value)
		{
			this.signature = value;
		}

		
		/// <summary>
		/// Builds a new NativeSaveOptions on each call from the current field values.
		/// </summary>
		internal NativeSaveOptions ToNativeOptions()
		{
			NativeSaveOptions options = new NativeSaveOptions();
			options.SetOutlineTreeHeight(this.outlineTreeHeight);
			options.SetOutlineTreeExpansionLevel(this.outlineTreeExpansionLevel);
			// This is a name-based enum mapping: an undefined value yields a null name and
			// Enum.Parse throws, and the same holds for the two conversions below.
			options.SetTextCompression((PdfTextCompressionCore)Enum.Parse(typeof(PdfTextCompressionCore), Enum.GetName(typeof(PdfTextCompression), this.textCompression)));
			options.SetImageCompression((PdfImageCompressionCore)Enum.Parse(typeof(PdfImageCompressionCore), Enum.GetName(typeof(PdfImageCompression), this.imageCompression)));
			options.SetJpegQuality(this.jpegQuality);
			options.SetCompliance((PdfComplianceCore)Enum.Parse(typeof(PdfComplianceCore), Enum.GetName(typeof(PdfCompliance), this.compliance)));
			// These settings are fixed here rather than taken from properties: default image
			// encoding, render flags of zero and font embedding turned on.
			options.SetImageEncoding(new ImageEncodingSettings());
			// Unset encryption or signature settings become null on the native side instead of
			// throwing.
			options.SetEncryption((this.encryptionDetails == null) ? null : this.encryptionDetails.ToCore());
			options.SetSignature((this.signature == null) ? null : this.signature.ToCore());
			options.SetRenderFlags(0u);
			options.SetEmbedFonts(true);
			return options;
		}
	}
}
