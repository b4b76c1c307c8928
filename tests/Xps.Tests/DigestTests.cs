/*
 * Checks the project's hash and checksum classes against the framework SHA-1 and against fixed
 * known digests. Inputs are deterministic byte patterns or ASCII text, and hex output is compared
 * as text.
 */
using System.Security.Cryptography;
using System.Text;
using Xunit;

namespace Xps.Tests
{
    public class DigestTests
    {
        // Lengths around the SHA-1/MD4 padding edges (55/56 bytes) and over several blocks.
        private static readonly int[] Lengths = { 0, 3, 55, 56, 64, 150 };

        /// <summary>
        /// The byte cast wraps i * 7 + 1 modulo 256, so every length gets the same reproducible
        /// content.
        /// </summary>
        private static byte[] Bytes(int length)
        {
            byte[] data = new byte[length];
            for (int i = 0; i < length; i++)
                data[i] = (byte)(i * 7 + 1);
            return data;
        }

        /// <summary>
        /// Two lowercase hex digits per byte, matching the expected literals.
        /// </summary>
        private static string Hex(byte[] data)
        {
            StringBuilder sb = new StringBuilder();
            foreach (byte b in data)
                sb.Append(b.ToString("x2"));
            return sb.ToString();
        }

        [Fact]
        public void Sha1Hasher2MatchesFrameworkSha1AcrossCalls()
        {
            // One instance for all inputs: each call must start again from the initial state.
            Sha1Hasher2 hasher = new Sha1Hasher2();
            // Reusing one hasher means state left over from one length would show up as a mismatch
            // on the next.
            using (SHA1 reference = SHA1.Create())
                foreach (int length in Lengths)
                    Assert.Equal(reference.ComputeHash(Bytes(length)), hasher.ComputeHash(Bytes(length)));
        }

        [Fact]
        public void DigesterGivesMd4TestSuiteDigests()
        {
            // Test suite of RFC 1320; one instance hashes all inputs in turn.
            Digester digester = new Digester();
            // Empty input still runs the padding and gives a fixed digest.
            Assert.Equal("31d6cfe0d16ae931b73c59d7e0c089c0", Hex(digester.ComputeHash(new byte[0])));
            Assert.Equal("a448017aaf21d8525fc10ae87aa6729d", Hex(digester.ComputeHash(Encoding.ASCII.GetBytes("abc"))));
            Assert.Equal("d9130a8164549fe818874806e1c7014b", Hex(digester.ComputeHash(Encoding.ASCII.GetBytes("message digest"))));
            Assert.Equal("e33b4ddc9c38f2199c3e7b164fcc0536", Hex(digester.ComputeHash(Encoding.ASCII.GetBytes(
                "12345678901234567890123456789012345678901234567890123456789012345678901234567890"))));
        }

        [Fact]
        public void FnvHasherIsFnv1a32()
        {
            // With no bytes to mix in, FNV-1a returns its offset basis, 0x811c9dc5.
            Assert.Equal(0x811c9dc5u, FnvHasher.ComputeFnvHash(""));
            Assert.Equal(0xe40c292cu, FnvHasher.ComputeFnvHash("a"));
            Assert.Equal(0xbf9cf968u, FnvHasher.ComputeFnvHash("foobar"));
        }

        [Theory]
        [InlineData((int)CrcAlgorithm.Crc32, unchecked((int)0xCBF43926))]
        [InlineData((int)CrcAlgorithm.Crc16, 0xBB3D)]
        [InlineData((int)CrcAlgorithm.CrcCcitt, 0x2189)]
        [InlineData((int)CrcAlgorithm.CrcCcittFalse, 0x29B1)]
        public void CrcCalculatorGivesCheckValue(int algorithm, int check)
        {
            // "123456789" is the usual check input for CRCs. 0xCBF43926 exceeds int.MaxValue, so
            // that InlineData casts it with unchecked.
            Assert.Equal(check, new CrcCalculator((CrcAlgorithm)algorithm).ComputeChecksum(Encoding.ASCII.GetBytes("123456789")));
        }
    }
}
