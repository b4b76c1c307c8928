using System;
using System.Security.Cryptography;
using Aspose.Rendering.Pdf;

/// <summary>
/// The standard security handler of the PDF specification (revision 2 for RC4 with a 40-bit key,
/// revision 3 for RC4 with a 128-bit key): computes the owner and user entries from the
/// passwords, the document key from the user password, and encrypts strings and streams with a
/// key per object.
/// </summary>
internal sealed class StandardSecurityHandler
{
    private static readonly byte[] Padding = new byte[]
    {
        0x28, 0xBF, 0x4E, 0x5E, 0x4E, 0x75, 0x8A, 0x41, 0x64, 0x00, 0x4E, 0x56, 0xFF, 0xFA, 0x01, 0x08,
        0x2E, 0x2E, 0x00, 0xB6, 0xD0, 0x68, 0x3E, 0x80, 0x2F, 0x0C, 0xA9, 0xFE, 0x64, 0x53, 0x69, 0x7A
    };

    private readonly int revision;
    private readonly int keyLength;
    private readonly int permissions;
    private readonly byte[] ownerEntry;
    private readonly byte[] userEntry;
    private readonly byte[] documentKey;
    private readonly byte[] documentId;

    internal StandardSecurityHandler(EncryptionInfo info, byte[] documentId)
    {
        revision = info.GetAlgorithm() == PdfEncryptionAlgorithmCore.RC4_40 ? 2 : 3;
        keyLength = revision == 2 ? 5 : 16;
        // Bits 1-2 and 7-8 and 13-32 are reserved: the first two must be clear, the others set.
        permissions = (info.GetPermissions() & 0x0F3C) | unchecked((int)0xFFFFF0C0);
        this.documentId = documentId;
        string userPassword = info.GetUserPassword() ?? string.Empty;
        string ownerPassword = string.IsNullOrEmpty(info.GetOwnerPassword()) ? userPassword : info.GetOwnerPassword();
        ownerEntry = ComputeOwnerEntry(ownerPassword, userPassword);
        documentKey = ComputeDocumentKey(userPassword);
        userEntry = ComputeUserEntry();
    }

    internal int GetRevision()
    {
        return revision;
    }

    internal int GetKeyBits()
    {
        return keyLength * 8;
    }

    internal int GetPermissions()
    {
        return permissions;
    }

    internal byte[] GetOwnerEntry()
    {
        return ownerEntry;
    }

    internal byte[] GetUserEntry()
    {
        return userEntry;
    }

    internal byte[] GetDocumentKey()
    {
        return documentKey;
    }

    /// <summary>
    /// Encrypts (or decrypts, RC4 being symmetric) the data of one object.
    /// </summary>
    internal byte[] Encrypt(byte[] data, int objectNumber, int generation)
    {
        return Rc4(GetObjectKey(documentKey, objectNumber, generation), data);
    }

    /// <summary>
    /// Key for one object: MD5 of the document key, three low bytes of the object number and two
    /// of the generation, cut to the document key's length plus five, at most 16 bytes.
    /// </summary>
    internal static byte[] GetObjectKey(byte[] key, int objectNumber, int generation)
    {
        byte[] input = new byte[key.Length + 5];
        Buffer.BlockCopy(key, 0, input, 0, key.Length);
        input[key.Length] = (byte)objectNumber;
        input[key.Length + 1] = (byte)(objectNumber >> 8);
        input[key.Length + 2] = (byte)(objectNumber >> 16);
        input[key.Length + 3] = (byte)generation;
        input[key.Length + 4] = (byte)(generation >> 8);
        byte[] hash = Md5(input);
        byte[] result = new byte[Math.Min(key.Length + 5, 16)];
        Buffer.BlockCopy(hash, 0, result, 0, result.Length);
        return result;
    }

    /// <summary>
    /// The document key from a user password, the owner entry, the permissions and the first
    /// file identifier (algorithm 2 of the specification).
    /// </summary>
    internal byte[] ComputeDocumentKey(string userPassword)
    {
        byte[] padded = Pad(userPassword);
        byte[] input = new byte[32 + 32 + 4 + documentId.Length];
        Buffer.BlockCopy(padded, 0, input, 0, 32);
        Buffer.BlockCopy(ownerEntry, 0, input, 32, 32);
        input[64] = (byte)permissions;
        input[65] = (byte)(permissions >> 8);
        input[66] = (byte)(permissions >> 16);
        input[67] = (byte)(permissions >> 24);
        Buffer.BlockCopy(documentId, 0, input, 68, documentId.Length);
        byte[] hash = Md5(input);
        if (revision >= 3)
        {
            for (int i = 0; i < 50; i++)
                hash = Md5(Cut(hash, keyLength));
        }
        return Cut(hash, keyLength);
    }

    private byte[] ComputeOwnerEntry(string ownerPassword, string userPassword)
    {
        byte[] hash = Md5(Pad(ownerPassword));
        if (revision >= 3)
        {
            for (int i = 0; i < 50; i++)
                hash = Md5(hash);
        }
        byte[] key = Cut(hash, keyLength);
        byte[] result = Rc4(key, Pad(userPassword));
        if (revision >= 3)
        {
            for (int i = 1; i <= 19; i++)
                result = Rc4(XorKey(key, i), result);
        }
        return result;
    }

    private byte[] ComputeUserEntry()
    {
        if (revision == 2)
            return Rc4(documentKey, Padding);
        byte[] input = new byte[32 + documentId.Length];
        Buffer.BlockCopy(Padding, 0, input, 0, 32);
        Buffer.BlockCopy(documentId, 0, input, 32, documentId.Length);
        byte[] result = Rc4(documentKey, Md5(input));
        for (int i = 1; i <= 19; i++)
            result = Rc4(XorKey(documentKey, i), result);
        // The last 16 bytes are arbitrary; zeros fill them.
        byte[] entry = new byte[32];
        Buffer.BlockCopy(result, 0, entry, 0, 16);
        return entry;
    }

    private static byte[] XorKey(byte[] key, int value)
    {
        byte[] result = new byte[key.Length];
        for (int i = 0; i < key.Length; i++)
            result[i] = (byte)(key[i] ^ value);
        return result;
    }

    private static byte[] Pad(string password)
    {
        byte[] result = new byte[32];
        byte[] bytes = NumberFormatter.ToBytes(password);
        int count = Math.Min(32, bytes.Length);
        Buffer.BlockCopy(bytes, 0, result, 0, count);
        Buffer.BlockCopy(Padding, 0, result, count, 32 - count);
        return result;
    }

    private static byte[] Cut(byte[] data, int length)
    {
        byte[] result = new byte[length];
        Buffer.BlockCopy(data, 0, result, 0, length);
        return result;
    }

    private static byte[] Md5(byte[] data)
    {
        using (MD5 md5 = MD5.Create())
            return md5.ComputeHash(data);
    }

    internal static byte[] Rc4(byte[] key, byte[] data)
    {
        byte[] s = new byte[256];
        for (int i = 0; i < 256; i++)
            s[i] = (byte)i;
        for (int i = 0, j = 0; i < 256; i++)
        {
            j = (j + s[i] + key[i % key.Length]) & 0xFF;
            byte swap = s[i];
            s[i] = s[j];
            s[j] = swap;
        }
        byte[] result = new byte[data.Length];
        for (int n = 0, i = 0, j = 0; n < data.Length; n++)
        {
            i = (i + 1) & 0xFF;
            j = (j + s[i]) & 0xFF;
            byte swap = s[i];
            s[i] = s[j];
            s[j] = swap;
            result[n] = (byte)(data[n] ^ s[(s[i] + s[j]) & 0xFF]);
        }
        return result;
    }
}
