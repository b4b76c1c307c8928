/*
 * Tests KeyedTransform as modular exponentiation over big-endian byte arrays. A small RSA key pair
 * must round-trip one value, and a 127-bit prime modulus with exponent p - 1 must give 1.
 */
using System;
using Xunit;

namespace Xps.Tests
{
    public class KeyedTransformTests
    {
        /// <summary>
        /// Turns each pair of hex digits into one byte, first pair first, so the arrays read
        /// big-endian. An odd trailing digit is dropped by the integer division.
        /// </summary>
        private static byte[] Bytes(string hex)
        {
            byte[] result = new byte[hex.Length / 2];
            for (int i = 0; i < result.Length; i++)
                result[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            return result;
        }

        [Fact]
        public void TransformWithTheInverseExponentGivesTheDataBack()
        {
            // n = 61 * 53 = 3233, e = 17, d = 2753.
            KeyedTransform forward = new KeyedTransform(new byte[] { 0x0C, 0xA1 }, new byte[] { 17 });
            // 0x0CA1 is 3233 and 0x0AC1 is 2753.
            KeyedTransform backward = new KeyedTransform(new byte[] { 0x0C, 0xA1 }, new byte[] { 0x0A, 0xC1 });
            byte[] encrypted = forward.Transform(new byte[] { 65 });
            // 65^17 mod 3233 is 2790, which is 0x0AE6.
            Assert.Equal(new byte[] { 0x0A, 0xE6 }, encrypted);
            // 65 comes back as a single byte, so results are not padded to the two-byte modulus
            // length.
            Assert.Equal(new byte[] { 65 }, backward.Transform(encrypted));
        }

        [Fact]
        public void LargeModulusFollowsFermat()
        {
            // 2^127 - 1 is prime, so a^(p-1) mod p is 1 for any a it does not divide.
            byte[] prime = Bytes("7FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFF");
            byte[] exponent = Bytes("7FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFE");
            KeyedTransform transform = new KeyedTransform(prime, exponent);
            // The base starts with 0x12, so it is nonzero and below p.
            Assert.Equal(new byte[] { 1 }, transform.Transform(Bytes("123456789ABCDEF0123456789ABCDEF0")));
        }
    }
}
