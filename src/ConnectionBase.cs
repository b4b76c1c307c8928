/// <summary>
/// Abstract base that passes font data and a byte source unchanged to BinaryReaderBase, adding no
/// state.
/// </summary>
internal abstract class ConnectionBase : BinaryReaderBase
{
	protected ConnectionBase(FontDataSource fontData, ByteSource source) : base(fontData, source)
	{
	}

	/// <summary>
	/// Its two constructors forward either a writer or a byte source, with the font data, to
	/// GlyphSlot.
	/// </summary>
	internal abstract class SessionBase : BinaryReaderBase.GlyphSlot
	{
		protected SessionBase(FontDataSource fontData, BigEndianWriter writer) : base(fontData, writer)
		{
		}

		protected SessionBase(FontDataSource fontData, ByteSource source) : base(fontData, source)
		{
		}
	}
}
