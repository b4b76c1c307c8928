using System;

internal static class GuidHelper
{
    /// <summary>
    /// Gets the GUID.
    /// </summary>
    /// <param name="data">The data.</param>
    /// <returns></returns>
    public static Guid ComputeGuid(byte[] data)
    {
        // Hashes the whole array. A null array throws here.
        return ComputeGuid(data, 0, data.Length);
    }

    /// <summary>
    /// Gets the GUID.
    /// </summary>
    /// <param name="data">The data.</param>
    /// <param name="index">The index.</param>
    /// <param name="count">The count.</param>
    /// <returns></returns>
    public static Guid ComputeGuid(byte[] data, int index, int count)
    {
        var md5 = new Digester();
        // The 16-byte digest becomes the Guid bytes directly, so equal input always gives an equal
        // Guid.
        return new Guid(md5.ComputeHash(data, index, count));
    }
}
