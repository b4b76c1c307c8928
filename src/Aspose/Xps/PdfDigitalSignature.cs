using System;
using System.Security.Cryptography.X509Certificates;
using Aspose.Rendering.Pdf;

namespace Aspose.Xps
{
    /// <summary>
    /// Signature settings for a saved PDF file: certificate, signer, reason, time and hash
    /// algorithm.
    /// </summary>
    internal sealed class PdfDigitalSignature
    {
        private readonly X509Certificate2 certificate;
        private readonly string signerName;
        private readonly string reason;
        private readonly DateTime signingTime;
        private readonly PdfDigitalSignatureHashAlgorithm hashAlgorithm;

        internal PdfDigitalSignature(X509Certificate2 certificate, string signerName, string reason, DateTime signingTime, PdfDigitalSignatureHashAlgorithm hashAlgorithm)
        {
            this.certificate = certificate;
            this.signerName = signerName;
            this.reason = reason;
            this.signingTime = signingTime;
            this.hashAlgorithm = hashAlgorithm;
        }

        /// <summary>
        /// The core form of the settings; the hash algorithm is mapped by its value, the two enums
        /// being numbered alike.
        /// </summary>
        internal SignatureInfo ToCore()
        {
            return new SignatureInfo(certificate, signerName, reason, signingTime, (PdfDigitalSignatureHashAlgorithmCore)hashAlgorithm);
        }
    }
}
