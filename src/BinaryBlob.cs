using System.IO;

/// <summary>
/// Reads or writes a raw byte block and exports it, together with its length and checksum, through WriteBytes.
/// </summary>
internal sealed class BinaryBlob : GlyphTableBase {
    internal BinaryBlob(FontFileInfo reader, FontFile2 part) : base(reader, part) {
    }

    internal BinaryBlob(FontFace currentEntry, uint pageBlockCount, uint pageBlockSize, uint pageIndex)
        : base(currentEntry, pageBlockCount, pageBlockSize, pageIndex) {
    }

    internal byte[] blobData;

    /// <summary>
    /// EnsureLoaded() runs before the field is returned. The result can be null if nothing has set blobData.
    /// </summary>
    internal byte[] GetBlobData() {
        this.EnsureLoaded();
        return blobData;
    }

    internal override void ReadHeader(BinaryInput input) {
        base.ReadHeader(input);
    }

    internal override void ReadBody(BinaryInput input) {
        base.ReadBody(input);
        // Base body handling runs first. The input is put at GetOffset() before the read that is GetLength() bytes
        // long.
        input.Seek((long)this.GetOffset());
        blobData = input.ReadBytes((int)GetLength());
    }

    internal override void Export(out byte[] blockBytes, out uint blockLength, out uint blockChecksum) {
        if (IsModified()) {
            using (MemoryStream st = new MemoryStream()) {
                using (BigEndianWriter2 bkw = new BigEndianWriter2(st, true)) {
                    // A null blob is skipped, so dxr gets an empty stream instead of a null write.
                    if (blobData != null) {
                        bkw.WriteBytes(blobData);
                    }

                    this.WriteBytes(bkw, st, out blockBytes, out blockLength, out blockChecksum);
                    return;
                }
            }
        }
        // Reached only when IsModified() is false.
        base.Export(out blockBytes, out blockLength, out blockChecksum);
    }
}
