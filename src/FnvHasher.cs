/// <summary>
/// Computes the 32-bit FNV-1a hash of a string's UTF-16 code units and returns 0 for null.
/// </summary>
internal sealed class FnvHasher
{
    // Methods.
    internal static uint ComputeFnvHash(string data)
    {
        if (data != null)
        {
            // This is also the result for an empty string, because the loop does not run.
            uint hashCode = 0x811c9dc5;
            for (int i = 0; i < data.Length; i++)
            {
                // XOR first, then multiply by the FNV prime. The uint product wraps modulo 2^32 in
                // the default unchecked context.
                hashCode = (data[i] ^ hashCode) * 16777619;
            }
            return hashCode;
        }
        return 0;
    }
}
