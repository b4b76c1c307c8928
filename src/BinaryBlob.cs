using System.IO;

/// <summary>
/// Reads or writes a raw byte block and exports it, together with its offset and size, through dxr.
/// </summary>
internal sealed class BinaryBlob : GlyphTableBase {
    internal BinaryBlob(FontFileInfo reader, FontFile2 part) : base(reader, part) {
    }

    internal BinaryBlob(FontFace currentEntry, uint pageBlockCount, uint pageBlockSize, uint pageIndex)
        : base(currentEntry, pageBlockCount, pageBlockSize, pageIndex) {
    }

    internal byte[] blobData;

    /// <summary>
    /// puo() runs before the field is returned. The result can be null if nothing has set blobData.
    /// </summary>
    internal byte[] GetBlobData() {
        this.puo();
        return blobData;
    }

    internal override void WriteHeader(BinaryInput input) {
        base.WriteHeader(input);
    }

    internal override void WriteBody(BinaryInput input) {
        base.WriteBody(input);
        // Base body handling runs first. crv is given dxs() before the read that is dxt() bytes
        // long.
        input.crv((long)this.dxs());
        blobData = input.crv((int)dxt());
    }

    internal override void TryExportBytes(out byte[] blockBytes, out uint blockOffset, out uint blockSize) {
        if (pum()) {
            using (MemoryStream st = new MemoryStream()) {
                using (BigEndianWriter3 bkw = new BigEndianWriter3(st, true)) {
                    // A null blob is skipped, so dxr gets an empty stream instead of a null write.
                    if (blobData != null) {
                        bkw.eos(blobData);
                    }

                    this.dxr(bkw, st, out blockBytes, out blockOffset, out blockSize);
                    return;
                }
            }
        }
        // Reached only when pum() is false.
        base.TryExportBytes(out blockBytes, out blockOffset, out blockSize);
    }
}
