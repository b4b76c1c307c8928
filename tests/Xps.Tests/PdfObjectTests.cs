/*
 * Writes one content stream object through ContentStreamBuilder and ContentWriter into memory and
 * cuts out the bytes between its stream keywords. Those bytes are then checked either as zlib data
 * or as RC4 ciphertext. Flate output must inflate to the page operators and carry a matching
 * Adler-32 trailer. Encrypted output must differ from the plain bytes and decrypt with the
 * per-object key derived from the user-password key.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using Aspose.Xps;
using Xunit;

namespace Xps.Tests
{
    public class PdfObjectTests
    {
        private const string PageContent = "0 0 m 100 50 l S\n";

        /// <summary>
        /// Code page 28591 is ISO-8859-1, which maps each byte to one char, so indexes found in the
        /// text are also byte offsets into the file.
        /// </summary>
        private static string Latin1(byte[] data)
        {
            return Encoding.GetEncoding(28591).GetString(data);
        }

        /// <summary>
        /// Writes a content stream object and returns the bytes between "stream" and "endstream".
        /// </summary>
        private static byte[] WriteContent(PdfSaveOptions options, StandardSecurityHandler security, out int number)
        {
            DocumentContext3 context = new DocumentContext3(options.ToNativeOptions());
            ContentStreamBuilder content = new ContentStreamBuilder(context);
            content.Write(PageContent);
            MemoryStream stream = new MemoryStream();
            // A null handler gives the plain baseline that the encryption test compares against.
            content.WriteTo(new ContentWriter(stream, security));
            number = content.GetObjectNumber();
            byte[] file = stream.ToArray();
            string text = Latin1(file);
            Assert.StartsWith(number + " 0 obj", text);
            // Adding 7 skips the seven characters of "stream\n". The end search starts there and
            // stops before the newline ahead of endstream.
            int body = text.IndexOf("stream\n", StringComparison.Ordinal) + 7;
            int end = text.IndexOf("\nendstream", body, StringComparison.Ordinal);
            byte[] result = new byte[end - body];
            Array.Copy(file, body, result, 0, result.Length);
            return result;
        }

        [Fact]
        public void FlateContentInflatesBackToTheContentStream()
        {
            PdfSaveOptions options = new PdfSaveOptions();
            options.TextCompression = PdfTextCompression.Flate;
            int number;
            byte[] stream = WriteContent(options, null, out number);

            // 0x78 is the first byte of a zlib header for deflate with a 32 KB window.
            Assert.Equal(0x78, stream[0]);
            byte[] inflated;
            // DeflateStream reads raw deflate, so the 2-byte zlib header and the 4-byte Adler-32
            // trailer are cut off: start at 2, length minus 6.
            using (DeflateStream inflater = new DeflateStream(new MemoryStream(stream, 2, stream.Length - 6), System.IO.Compression.CompressionMode.Decompress))
            {
                MemoryStream result = new MemoryStream();
                inflater.CopyTo(result);
                inflated = result.ToArray();
            }
            Assert.Equal(PageContent, Latin1(inflated));
            // The zlib trailer stores Adler-32 big-endian, most significant byte first.
            uint adler = (uint)(stream[stream.Length - 4] << 24 | stream[stream.Length - 3] << 16 | stream[stream.Length - 2] << 8 | stream[stream.Length - 1]);
            Assert.Equal(ZlibStream.Adler32(inflated), adler);
        }

        [Fact]
        public void EncryptedContentDiffersAndDecryptsWithTheUserPasswordKey()
        {
            PdfSaveOptions options = new PdfSaveOptions();
            // With no compression, the plain bytes are exactly what RC4 decryption must reproduce.
            options.TextCompression = PdfTextCompression.None;
            int number;
            byte[] plain = WriteContent(options, null, out number);

            PdfEncryptionDetails details = new PdfEncryptionDetails("user", "owner", 4, PdfEncryptionAlgorithm.RC4_128);
            StandardSecurityHandler security = new StandardSecurityHandler(details.ToCore(), Encoding.ASCII.GetBytes("0123456789ABCDEF"));
            byte[] encrypted = WriteContent(options, security, out number);

            Assert.NotEqual(plain, encrypted);
            byte[] key = security.ComputeDocumentKey("user");
            Assert.Equal(security.GetDocumentKey(), key);
            // RC4 is its own inverse. The object key combines the document key with this object's
            // number and generation 0.
            Assert.Equal(plain, StandardSecurityHandler.Rc4(StandardSecurityHandler.GetObjectKey(key, number, 0), encrypted));
            // The permissions the caller gave reach the handler, with the reserved bits set.
            Assert.Equal(4, security.GetPermissions() & 0x0F3C);
            // A different password must not reproduce the key.
            Assert.NotEqual(key, security.ComputeDocumentKey("other"));
        }
    }
}
