/*
 * Decodes numbers and operator names from a Type 2 char string held by the Node base, reading at
 * its shared position field. PeekTokenKind and PeekByte only look at the current byte. ReadNumber,
 * ReadFixedPoint and ReadOperatorName consume any extra bytes a token needs and leave position on
 * the token's last byte, so the caller must advance past it. The charsetFormat value decides only
 * whether a leading 255 is read as a 16.16 fixed number or a 32-bit integer.
 */
using System;

#region Type2CharStringReader

/// <summary>
/// Wraps PostScript char string into a reader with easy integers and fixed point numbers reading.
/// </summary>
internal sealed class Type2CharStringReader : Node
{
    int charsetFormat;

    /// <summary>
    /// Initializes a new <see cref="Type2CharStringReader"/> class from a given char string.
    /// </summary>
    /// <param name="charString">char string where to read from</param>
    public Type2CharStringReader(GlyphRange charString, int charsetFormat)
        : base(charString)
    {
        this.charsetFormat = charsetFormat;
    }

    public FieldKind PeekTokenKind()
    {
        byte value = charString[position];
        // Bytes 28 and 32 to 254 start integers; bytes 0 to 27 and 29 to 31 report NoNumber.
        if (value == 28 || (value >= 32 && value < 255))
            return FieldKind.Integer;
        if (value == 255)
        {
            // Only charsetFormat 2 treats 255 as fixed point; any other value reads it as an
            // integer.
            if (charsetFormat == 2)
                return FieldKind.FixedPoint;
            else
                return FieldKind.Integer;
        }
        return FieldKind.NoNumber;
    }

    public int PeekByte()
    {
        return charString[position];
    }

    /// <summary>
    /// Gets integer at current position in current string. 
    /// </summary>
    /// <returns>Integer</returns>
    public int ReadNumber()
    {
        // Each multi-byte branch needs its extra bytes to lie inside the string. When they are
        // missing, control falls through to return 0 without moving position.
        byte value = charString[position];
        if (value == 28)
        {
            // 3-bytes integer
            if (position + 2 < charString.GetLength())
            {
                byte byte1 = charString[++position];
                byte byte2 = charString[++position];
                // Two big-endian bytes cast to short, so 28 0xFF 0x38 gives -200.
                return (short)(byte1 << 8 | byte2);
            }
        }
        else if (value <= 246)
        {
            // A single byte gives the value minus 139, so 139 gives 0, 32 gives -107 and 246 gives
            // 107. Bytes below 32 also land here, so callers check PeekTokenKind first.
            return value - 139;
        }
        else if (value <= 250)
        {
            if (position + 1 < charString.GetLength())
            {
                byte byte1 = charString[++position];
                // 247 0 gives 108, and 250 255 gives 3 * 256 + 255 + 108 = 1131.
                return (value - 247) * 256 + byte1 + 108;
            }
        } 
        else if (value <= 254)
        {
            if (position + 1 < charString.GetLength())
            {
                byte byte1 = charString[++position];
                // Mirrors the positive form: 251 0 gives -108 and 254 255 gives -1131.
                return -((value - 251) * 256) - byte1 - 108;
            }
        }
        else if (value == 255)
        {
            // 5-bytes integer
            if (position + 4 < charString.GetLength())
            {
                byte byte1 = charString[++position];
                byte byte2 = charString[++position];
                byte byte3 = charString[++position];
                byte byte4 = charString[++position];
                // Four big-endian bytes form a signed 32-bit int, so 255 0 0 1 0 gives 256.
                return byte1 << 24 | byte2 << 16 | byte3 << 8 | byte4;
            }
        }
        return 0;
    }

    /// <summary>
    /// Gets fixed point number (16.16) at current position in current string.
    /// </summary>
    /// <returns>Fixed point number</returns>
    public double ReadFixedPoint()
    {
        // Any other leading byte, or fewer than four bytes after it, returns 0 and leaves position
        // where it was.
        if (charString[position] == 255 && position + 4 < charString.GetLength())
        {
            // Sample: 255 0 1 128 0 equals 1.5 
            byte byte1 = charString[++position];
            byte byte2 = charString[++position];
            byte byte3 = charString[++position];
            byte byte4 = charString[++position];
            // The integral half is signed and the fraction is always added, so -0.5 is stored as
            // 255 0xFF 0xFF 0x80 0x00, which is -1 plus 0.5.
            short integralPart = (short)(byte1 << 8 | byte2);
            int fractionalPart = byte3 << 8 | byte4;
            return integralPart + fractionalPart / 65536.0;
        }
        return 0;
    }

    /// <summary>
    /// Gets operator at current position in current string.
    /// </summary>
    /// <returns>Operator name</returns>
    public string ReadOperatorName()
    {
        byte value = charString[position];

        // According to CFF: "To obtain a long one-byte operator, 1212 (decimal) is 
        // prepended to the operator. Certain operators have no meaning in Type 2 charstrings
        // and will not be present."

        if (value > 31)
            throw new CffException(StringTable.Lookup(-823269457));
        // Bytes above 31 have already thrown CffException. The unlisted single bytes 0, 2, 9, 13,
        // 15, 16, 17 and 28 fall out of this switch to the fallback string from StringTable.
        switch (value)
        {
            case 1:
                return "hstem";
            case 3:
                return "vstem";
            case 4:
                return "vmoveto";
            case 5:
                return "rlineto";
            case 6:
                return "hlineto";
            case 7:
                return "vlineto";
            case 8:
                return "rrcurveto";
            case 10:
                return "callsubr";
            case 11:
                return "return";
            case 12:
                {
                    // The escape byte 12 needs a second byte, and position moves onto it, so
                    // position ends on that second byte. If 12 is the last byte, break leaves
                    // position unchanged and the fallback string is returned.
                    if (position + 1 < charString.GetLength())
                    {
                        position++;
                        int value2 = charString[position];
                        switch (value2)
                        {
                            case 3:
                                return "and";
                            case 4:
                                return "or";
                            case 5:
                                return "not";
                            case 9:
                                return "abs";
                            case 10:
                                return "add";
                            case 11:
                                return "sub";
                            case 12:
                                return "div";
                            case 14:
                                return "neg";
                            case 15:
                                return "eq";
                            case 18:
                                return "drop";
                            case 20:
                                return "put";
                            case 21:
                                return "get";
                            case 22:
                                return "ifelse";
                            case 23:
                                return "random";
                            case 24:
                                return "mul";
                            case 26:
                                return "sqrt";
                            case 27:
                                return "dup";
                            case 28:
                                return "exch";
                            case 29:
                                return "index";
                            case 30:
                                return "roll";
                            case 34:
                                return "hflex";
                            case 35:
                                return "flex";
                            case 36:
                                return "hflex1";
                            case 37:
                                return "flex1";
                            default:
                                // Unlisted second bytes return the same fallback string as unknown
                                // single-byte operators.
                                return StringTable.Lookup(-823270276);
                        }
                    }
                    break;
                }
            case 14:
                return "endchar";
            case 18:
                return "hstemhm";
            case 19:
                return "hintmask";
            case 20:
                return "cntrmask";
            case 21:
                return "rmoveto";
            case 22:
                return "hmoveto";
            case 23:
                return "vstemhm";
            case 24:
                return "rcurveline";
            case 25:
                return "rlinecurve";
            case 26:
                return "vvcurveto";
            case 27:
                return "hhcurveto";
            case 29:
                return "callgsubr";
            case 30:
                return "vhcurveto";
            case 31:
                return "hvcurveto";
        }
        return StringTable.Lookup(-823270276);
    }
}

#endregion
