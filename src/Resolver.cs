/// <summary>
/// Wraps a font byte reader: Resolve hands an index to BinaryBuffer.ResolveIndex, and
/// ResolveDefault reads an int through the inherited reader.
/// </summary>
internal sealed class Resolver : BinaryReaderBase {
    protected Resolver(FontDataSource source, ByteSource bytes) : base(source, bytes) {
    }
    public int Resolve(int index) {
        return BinaryBuffer.ResolveIndex(index);
    }
    public int ResolveDefault() {
        return ReadInt();
    }
    /// <summary>
    /// Adds only constructors to GlyphSlot, taking either a writer or a byte source.
    /// </summary>
    internal sealed class ProxyHandler : GlyphSlot {
        protected ProxyHandler(FontDataSource source, BigEndianWriter writer) : base(source, writer) {
        }
        protected ProxyHandler(FontDataSource source, ByteSource bytes) : base(source, bytes) {
        }
    }
}
