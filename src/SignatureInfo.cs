/// <summary>
/// Holds the data for one digital signature: certificate, signer name, reason, signing time and
/// hash algorithm. The constructor routes every argument through its setter without any checks, so
/// nulls are stored as given. signingTime starts as DateTime.MinValue, but the only constructor
/// always overwrites it. All setters are public, so any value can be replaced after construction.
/// </summary>
sealed class SignatureInfo
{
 System.Security.Cryptography.X509Certificates.X509Certificate2 certificate;
 string signerName;
 string reason;
 Aspose.Rendering.Pdf.PdfDigitalSignatureHashAlgorithmCore hashAlgorithm;
 System.DateTime signingTime = System.DateTime.MinValue;
 public SignatureInfo ( System.Security.Cryptography.X509Certificates.X509Certificate2 certificate, string signerName, string reason, System.DateTime signingTime, Aspose.Rendering.Pdf.PdfDigitalSignatureHashAlgorithmCore hashAlgorithm )
 {
  Certificate(certificate);
  SignerName(signerName);
  Reason(reason);
  SigningTime(signingTime);
  HashAlgorithm(hashAlgorithm);
 }
 public System.Security.Cryptography.X509Certificates.X509Certificate2 Certificate ( )
 {
  return certificate;
 }
 public void Certificate ( System.Security.Cryptography.X509Certificates.X509Certificate2 value )
 {
  certificate = value;
 }
 public string SignerName ( )
 {
  return signerName;
 }
 public void SignerName ( string value )
 {
  signerName = value;
 }
 public string Reason ( )
 {
  return reason;
 }
 public void Reason ( string value )
 {
  reason = value;
 }
 public System.DateTime SigningTime ( )
 {
  return signingTime;
 }
 public void SigningTime ( System.DateTime value )
 {
  signingTime = value;
 }
 public Aspose.Rendering.Pdf.PdfDigitalSignatureHashAlgorithmCore HashAlgorithm ( )
 {
  return hashAlgorithm;
 }
 public void HashAlgorithm ( Aspose.Rendering.Pdf.PdfDigitalSignatureHashAlgorithmCore value )
 {
  hashAlgorithm = value;
 }
}
