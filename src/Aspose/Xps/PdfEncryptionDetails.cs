/*
 * Carries PDF encryption settings and converts them into the rendering layer's EncryptionInfo. The
 * settings are user and owner passwords, a permissions integer and an algorithm choice. All four
 * come from the constructor and remain writable through unchecked properties.
 */
using System;
using Aspose.Rendering.Pdf;

namespace Aspose.Xps
{
	public class PdfEncryptionDetails
	{
		private PdfEncryptionAlgorithm encryptionAlgorithm;

		private int permissions;

		private string userPassword;

		private string ownerPassword;

		public PdfEncryptionDetails(string userPassword, string ownerPassword, int permissions, PdfEncryptionAlgorithm encryptionAlgorithm)
		{
			this.userPassword = userPassword;
			this.ownerPassword = ownerPassword;
			this.permissions = permissions;
			this.encryptionAlgorithm = encryptionAlgorithm;
		}

		public string UserPassword
		{
			get
			{
				return this.userPassword;
			}
			set
			{
				this.userPassword = value;
			}
		}

		public string OwnerPassword
		{
			get
			{
				return this.ownerPassword;
			}
			set
			{
				this.ownerPassword = value;
			}
		}

		public int Permissions
		{
			get
			{
				return this.permissions;
			}
			set
			{
				this.permissions = value;
			}
		}

		public PdfEncryptionAlgorithm EncryptionAlgorithm
		{
			get
			{
				return this.encryptionAlgorithm;
			}
			set
			{
				this.encryptionAlgorithm = value;
			}
		}

		
		/// <summary>
		/// Translates the public algorithm enum to PdfEncryptionAlgorithmCore by member name rather
		/// than by numeric value, so both enums must share names. An undefined value gives a null
		/// name and Enum.Parse throws, as it does for a name the core enum lacks.
		/// </summary>
		internal EncryptionInfo ToCore()
		{
			return new EncryptionInfo(this.userPassword, this.ownerPassword, this.permissions, (PdfEncryptionAlgorithmCore)Enum.Parse(typeof(PdfEncryptionAlgorithmCore), Enum.GetName(typeof(PdfEncryptionAlgorithm), this.encryptionAlgorithm)));
		}
	}
}
