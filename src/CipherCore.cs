using System.Security.Cryptography;

/// <summary>
/// The block cipher behind BlockTransform: AES in cipher-block chaining mode, without padding.
/// </summary>
internal static class CipherCore
{
    /// <summary>
    /// Encrypts input into output, which must be as long; the input length must be a whole number
    /// of 16-byte blocks.
    /// </summary>
    public static void Encrypt(byte[] key, byte[] iv, byte[] input, byte[] output)
    {
        using (Aes aes = Aes.Create())
        {
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.None;
            using (ICryptoTransform encryptor = aes.CreateEncryptor(key, iv))
            {
                encryptor.TransformBlock(input, 0, input.Length, output, 0);
            }
        }
    }
}
