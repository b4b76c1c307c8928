/*
 * Keeps the raw bytes of one font table, read during ReadBody. Export writes the bytes back
 * unchanged unless the table is marked modified, in which case they are re-serialized through a
 * BigEndianWriter2. The function table is built lazily by running a HintInterpreter over the
 * bytes, guarded so concurrent callers share a single run.
 */
using System.IO;

internal sealed class LazyDataBlock : GlyphTableBase
{
    internal byte[] data;
    /// <summary>
    /// This flag is volatile, so a thread that sees it set outside the lock also sees the function
    /// table assigned before it.
    /// </summary>
    private volatile bool functionsParsed;
    private object syncRoot = new object();
    private FunctionTable functions = new FunctionTable();

    internal LazyDataBlock(FontFileInfo info, FontFile2 file) : base(info, file)
    {
    }

    internal LazyDataBlock(FontFace face, uint tag, uint offset, uint length) : base(face, tag, offset, length)
    {
    }

    internal byte[] GetRawData()
    {
        EnsureLoaded();
        return data;
    }

    /// <summary>
    /// GetRawData and GetDecodedData both return the same loaded array.
    /// </summary>
    internal byte[] GetDecodedData()
    {
        EnsureLoaded();
        return data;
    }

    internal FunctionTable GetFunctionTable()
    {
        EnsureFunctionsParsed();
        return functions;
    }

    internal override void ReadHeader(BinaryInput input)
    {
        base.ReadHeader(input);
    }

    internal override void ReadBody(BinaryInput input)
    {
        base.ReadBody(input);
        input.Seek((long)GetOffset());
        // Reads exactly GetLength bytes from the table's own offset, whatever position
        // base.ReadBody left the input at.
        data = input.ReadBytes((int)GetLength());
    }

    internal override void Export(out byte[] output, out uint length, out uint checksum)
    {
        // A modified table is rebuilt from the current bytes; when data is null, the stream passed
        // to WriteBytes stays empty. An unmodified table falls through to the base export.
        if (IsModified())
        {
            using (MemoryStream stream = new MemoryStream())
            using (BigEndianWriter2 writer = new BigEndianWriter2(stream, true))
            {
                if (data != null)
                {
                    writer.WriteBytes(data);
                }
                this.WriteBytes(writer, stream, out output, out length, out checksum);
                return;
            }
        }
        base.Export(out output, out length, out checksum);
    }

    /// <summary>
    /// Checks the flag again inside the lock, so only the first caller runs the interpreter. If Run
    /// throws, the flag stays false and the next call tries again.
    /// </summary>
    private void EnsureFunctionsParsed()
    {
        if (!functionsParsed)
        {
            lock (syncRoot)
            {
                if (!functionsParsed)
                {
                    HintInterpreter interpreter = new HintInterpreter(GetDecodedData(), Source());
                    interpreter.Run();
                    functions = interpreter.GetFunctionTable();
                    functionsParsed = true;
                }
            }
        }
    }
}
