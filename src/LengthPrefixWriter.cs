/*
 * Writes a block preceded by a 6-byte header. BeginBlock stores one start position and reserves
 * six zero bytes. EndBlock writes chunk and the payload length over them and returns to the end,
 * so blocks cannot nest.
 */
using System.IO;

internal sealed class LengthPrefixWriter : ContentWriter2
{
    private long blockStart;

    public LengthPrefixWriter(PackageContext context) : base(context)
    {
    }

    public void BeginBlock()
    {
        blockStart = Output().GetAlignedWriter().BaseStream.Position;
        Output().Write(new byte[6]);
    }

    public void EndBlock(DataChunk chunk)
    {
        int length = (int)(Output().GetAlignedWriter().BaseStream.Position - blockStart - 6L);
        Output().GetAlignedWriter().Seek((int)blockStart, SeekOrigin.Begin);
        Output().Write(chunk, length);
        Output().GetAlignedWriter().Seek(0, SeekOrigin.End);
    }
}
