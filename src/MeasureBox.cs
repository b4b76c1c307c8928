/*
 * Builds a font data reader on a byte source by passing its constructor arguments to the base
 * class, and adds two integer helpers that hand their work to members inherited or reached through
 * the base.
 */
using System;


internal sealed class MeasureBox : BinaryReaderBase
{
    #region Nested types

    internal sealed class BoxItem : GlyphSlot
    {
        protected BoxItem(FontDataSource fontData, BigEndianWriter writer)
                : base(fontData, writer)
        {
        }
        protected BoxItem(FontDataSource fontData, ByteSource source)
                : base(fontData, source)
        {
        }
    }

    #endregion

    #region Construction

    protected MeasureBox(FontDataSource fontData, ByteSource source)
                : base(fontData, source)
        {
        }

    #endregion

    public int Scale(int value)
    {
        return BinaryBuffer.ReadFWord(value);
    }

    public int Half()
    {
        // Integer division truncates toward zero, so 7 from rbs gives 3 and -7 gives -3.
        return rbs() / 2;
    }
}
