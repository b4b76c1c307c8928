/*
 * Recognizes a text encoding from a byte-order mark at the start of a buffer, and maps charset
 * numbers to code page numbers. DetectEncoding tests the marks in ValidPreamles in order and
 * returns the encoding at the same index of ValidPreambleEncodings, together with the mark's
 * length. MapCodePage looks numbers up in the table the static constructor fills.
 */
using System.Collections.Generic;
using System.Text;

internal static class EncodingDetector
{
    private static readonly byte[] Utf8_Byte_Order = new byte[] { 0xef, 0xbb, 0xbf };
    private static readonly byte[] UTf7_Byte_Order = new byte[] { 0x2b, 0x2f, 0x76, 0x38, 0x2d };
    private static readonly byte[] Utf32LE_Byte_Order = new byte[] { 0xff, 0xfe, 0, 0 };
    private static readonly byte[] Utf32BE_Byte_Order = new byte[] { 0, 0, 0xfe, 0xff };
    private static readonly byte[] Utf16Le_Byte_Order = new byte[] { 0xff, 0xfe };
    private static readonly byte[] Utf16Be_Byte_Order = new byte[] { 0xfe, 0xff };


    /// <summary>
    /// The order matters and must stay parallel to ValidPreambleEncodings. The four-byte UTF-32
    /// little-endian mark FF FE 00 00 begins with the UTF-16 little-endian mark FF FE, so it is
    /// tested first; otherwise UTF-32 data would be detected as UTF-16.
    /// </summary>
    private static readonly byte[][] ValidPreamles = new byte[][]
    {
        Utf8_Byte_Order, UTf7_Byte_Order, 
        Utf32LE_Byte_Order, Utf32BE_Byte_Order,
        Utf16Le_Byte_Order, Utf16Be_Byte_Order
    };

    /// <summary>
    /// Encoding.UTF32 is little-endian and code page 12001 is UTF-32 big-endian, matching the two
    /// UTF-32 marks above.
    /// </summary>
    private static readonly Encoding[] ValidPreambleEncodings = new Encoding[]
    {
        System.Text.Encoding.UTF8,
        System.Text.Encoding.UTF7,
        System.Text.Encoding.UTF32,
        System.Text.Encoding.GetEncoding(12001),
        System.Text.Encoding.Unicode,
        System.Text.Encoding.BigEndianUnicode
    };


    private static readonly Dictionary<int, int> m_CharSetMapping;

    static EncodingDetector()
    {
        m_CharSetMapping = new Dictionary<int, int>();

        m_CharSetMapping.Add(0, 1252);
        m_CharSetMapping.Add(1, 1252);
        m_CharSetMapping.Add(77, 10000);
        m_CharSetMapping.Add(78, 10001);
        m_CharSetMapping.Add(79, 10003);
        m_CharSetMapping.Add(80, 10008);
        m_CharSetMapping.Add(81, 10002);
        m_CharSetMapping.Add(83, 10005);
        m_CharSetMapping.Add(84, 10004);
        m_CharSetMapping.Add(85, 10006);
        m_CharSetMapping.Add(86, 10081);
        m_CharSetMapping.Add(87, 10021);
        m_CharSetMapping.Add(88, 10029);
        m_CharSetMapping.Add(89, 10007);
        m_CharSetMapping.Add(128, 932);
        m_CharSetMapping.Add(129, 949);
        m_CharSetMapping.Add(130, 1361);
        m_CharSetMapping.Add(134, 936);
        m_CharSetMapping.Add(136, 950);
        m_CharSetMapping.Add(161, 1253);
        m_CharSetMapping.Add(162, 1254);
        m_CharSetMapping.Add(163, 1258);
        m_CharSetMapping.Add(177, 1255);
        m_CharSetMapping.Add(178, 1256);
        m_CharSetMapping.Add(186, 1257);
        m_CharSetMapping.Add(204, 1251);
        m_CharSetMapping.Add(222, 874);
        m_CharSetMapping.Add(238, 1250);
        m_CharSetMapping.Add(254, 437);
        m_CharSetMapping.Add(255, 850);
    }

    #region Used by class declation


    /// <summary>
    /// Returns paramDefaultCodePage for any charset missing from the table: MapCodePage(128, 1252)
    /// gives 932, while MapCodePage(2, 1252) gives 1252.
    /// </summary>
    public static int MapCodePage(int paramCharset, int paramDefaultCodePage)
    {
        int codePage = 0;

        if (!m_CharSetMapping.TryGetValue(paramCharset, out codePage))
        {
            return paramDefaultCodePage;
        }

        return codePage;
    }


    /// <summary>
    /// Only the first paramSize bytes are considered, and a mark longer than that is skipped. With
    /// no match the result is null and paramPreamblePosition is 0; otherwise the position is the
    /// mark's length, where the text starts. For FF FE 41 00, the UTF-32 mark fails at byte 2 and
    /// UTF-16 little-endian matches, giving position 2.
    /// </summary>
    public static Encoding DetectEncoding(byte[] paramIssueBytes, int paramSize, out int paramPreamblePosition)
    {
        Encoding encoding = null;
        paramPreamblePosition = 0;

        int prebytesLength;
        byte[] preBytes;
        
        for (int i = 0; i < ValidPreamles.Length && encoding == null; i++)
        {
            preBytes = ValidPreamles[i];
            prebytesLength = preBytes.Length;

            if (prebytesLength <= paramSize)
            {
                bool bMatch = true;
                for (int j = 0; j < prebytesLength; j++)
                {
                    if (preBytes[j] != paramIssueBytes[j])
                    {
                        bMatch = false;
                        break;
                    }
                }
                if (bMatch)
                {
                    encoding = ValidPreambleEncodings[i];
                    paramPreamblePosition = prebytesLength;
                }
            }
        }
        return encoding;
    }

    /// <summary>
    /// Returns the same array instance that DetectEncoding compares against, not a copy.
    /// </summary>
    public static byte[] GetUtf7Preamble()
    {
        return UTf7_Byte_Order;
    }
    #endregion
}
