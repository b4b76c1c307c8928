/// <summary>
/// Supplies SubReaderBase with handlers built from the channel's stored data source and writer, and
/// is created through the writer-based factory.
/// </summary>
internal sealed class SessionChannel : SubReaderBase {
	private SessionChannel(FontDataSource source, BigEndianWriter writer) : base(source, writer) {}
	
	private SessionChannel(FontDataSource source, ByteSource bytes) : base(source, bytes) {}
	
	/// <summary>
	/// Both constructors are private, so code outside the class obtains instances only through this
	/// factory.
	/// </summary>
	internal static SessionChannel Create(FontDataSource source, BigEndianWriter writer) {
		return new SessionChannel(source, writer);
	}
	
	protected override GlyphRecord CreateHandler(ByteSource bytes) {
		return new BinaryReaderBase(this.GetDataSource(), this.GetWriter());
	}
}
