/// <summary>
/// One of the encodings a compact font can name instead of storing: the string id of the glyph
/// name for each code, 0 for a code the encoding leaves unassigned.
/// </summary>
internal sealed class PredefinedEncoding
{
    private readonly ushort[] ids = new ushort[256];

    /// <summary>
    /// Builds the table from consecutive runs: each run is a first code, a first string id and a
    /// count, and gives the count codes from the first code ids rising from the first id.
    /// </summary>
    public PredefinedEncoding(int[] runs)
    {
        for (int r = 0; r + 2 < runs.Length; r += 3)
        {
            for (int i = 0; i < runs[r + 2]; i++)
            {
                ids[runs[r] + i] = (ushort)(runs[r + 1] + i);
            }
        }
    }

    public ushort GetStringId(byte code)
    {
        return ids[code];
    }
}
