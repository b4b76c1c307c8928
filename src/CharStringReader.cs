/// <summary>
/// Reads the tokens of a charstring one at a time from the current position of the inherited byte
/// buffer. A byte of 31 or less starts an operator and any higher byte starts a number. ReadNumber
/// and ReadOperator consume any extra bytes a token needs, and leave the position on the last byte
/// they read rather than past it. Operator names come from the string table and are not spelled out
/// here.
/// </summary>
internal sealed class CharStringReader : Node
{
    public CharStringReader(GlyphRange data) : base(data)
    {
    }
    /// <summary>
    /// Classifies the byte at the position without moving it: 0 to 31 is an operator byte, 32 to
    /// 255 an operand byte.
    /// </summary>
    public FieldKind PeekTokenKind()
    {
        if ((int)this.charString[this.position] <= 31)
        {
            return FieldKind.Operator;
        }
        return FieldKind.Operand;
    }
    /// <summary>
    /// Decodes the number that starts at the position. Operator bytes are rejected with a parse
    /// error.
    /// </summary>
    public int ReadNumber()
    {
        byte first = this.charString[this.position];
        if ((int)first <= 31)
        {
            throw new ParseException(StringTable.Lookup(-823269457));
        }
        // Single-byte form covering -107 to 107. For example, byte 139 gives 0 and byte 32 gives
        // -107.
        if ((int)first <= 246)
        {
            return (int)first - 139;
        }
        // Two-byte positive form covering 108 to 1131. For example, 247,0 gives 108 and 250,255
        // gives 3*256+255+108 = 1131.
        if ((int)first <= 250)
        {
            // When the second byte is missing, the position is left alone and the method falls
            // through to return 0.
            if (this.position + 1 < this.charString.GetLength())
            {
                this.position++;
                int second = (int)this.charString[this.position];
                return ((int)first - 247) * 256 + second + 108;
            }
        }
        else if ((int)first <= 254)
        {
            // Two-byte negative form, mirroring the positive one, covering -108 to -1131. For
            // example, 251,0 gives -108 and 254,255 gives -1131.
            if (this.position + 1 < this.charString.GetLength())
            {
                this.position++;
                int second = (int)this.charString[this.position];
                return -(((int)first - 251) * 256) - second - 108;
            }
        }
        else if (this.position + 4 < this.charString.GetLength())
        {
            // Byte 255 is followed by four bytes read big-endian as a 32-bit integer. For example,
            // 255,0,1,0,0 gives 65536. It needs four bytes after the first one.
            this.position++;
            byte byte1 = this.charString[this.position];
            this.position++;
            int byte2 = (int)this.charString[this.position];
            this.position++;
            int byte3 = (int)this.charString[this.position];
            this.position++;
            int byte4 = (int)this.charString[this.position];
            return (int)byte1 << 24 | byte2 << 16 | byte3 << 8 | byte4;
        }
        // A truncated multi-byte number yields 0 and leaves the position on its first byte.
        return 0;
    }
    public double ReadReal()
    {
        return 0d;
    }
    /// <summary>
    /// Returns the name of the operator at the position. Number bytes are rejected with the same
    /// parse error that ReadNumber uses for operator bytes.
    /// </summary>
    public string ReadOperator()
    {
        byte code = this.charString[this.position];
        if ((int)code > 31)
        {
            throw new ParseException(StringTable.Lookup(-823269457));
        }
        // Codes with no case here, such as 28, get the same fallback name that is returned for
        // unknown codes.
        switch ((int)code)
        {
            case 1:
            {
                return StringTable.Lookup(-823271055);
            }

            case 3:
            {
                return StringTable.Lookup(-823271067);
            }

            case 4:
            {
                return StringTable.Lookup(-823271143);
            }

            case 5:
            {
                return StringTable.Lookup(-823271153);
            }

            case 6:
            {
                return StringTable.Lookup(-823271107);
            }

            case 7:
            {
                return StringTable.Lookup(-823271117);
            }

            case 8:
            {
                return StringTable.Lookup(-823271135);
            }

            case 9:
            {
                return StringTable.Lookup(-823271722);
            }

            case 10:
            {
                return StringTable.Lookup(-823270959);
            }

            case 11:
            {
                return StringTable.Lookup(-823270970);
            }

            case 13:
            {
                return StringTable.Lookup(-823271738);
            }

            case 14:
            {
                return StringTable.Lookup(-823270923);
            }

            case 21:
            {
                return StringTable.Lookup(-823270977);
            }

            case 22:
            {
                return StringTable.Lookup(-823270995);
            }

            case 30:
            {
                return StringTable.Lookup(-823269885);
            }

            case 31:
            {
                return StringTable.Lookup(-823269837);
            }

            // Code 12 is an escape. The operator is chosen by the byte that follows it, and the
            // position is moved onto that byte.
            case 12:
            {
                if (this.position + 1 < this.charString.GetLength())
                {
                    this.position++;
                    int escapeCode = (int)this.charString[this.position];
                    switch (escapeCode)
                    {
                        case 0:
                        {
                            return StringTable.Lookup(-823271685);
                        }

                        case 1:
                        {
                            return StringTable.Lookup(-823271702);
                        }

                        case 2:
                        {
                            return StringTable.Lookup(-823271783);
                        }

                        case 6:
                        {
                            return StringTable.Lookup(-823271796);
                        }

                        case 7:
                        {
                            return StringTable.Lookup(-823271807);
                        }

                        case 12:
                        {
                            return StringTable.Lookup(-823269660);
                        }

                        case 16:
                        {
                            return StringTable.Lookup(-823271749);
                        }

                        case 17:
                        {
                            return StringTable.Lookup(-823271769);
                        }

                        case 33:
                        {
                            return StringTable.Lookup(-823271591);
                        }

                        default:
                        {
                            return StringTable.Lookup(-823270276);
                        }
                    }
                }
                // A 12 at the end of the charstring has no second byte, so it gets the fallback
                // name and the position stays on the 12.
                return StringTable.Lookup(-823270276);
            }

            default:
            {
                return StringTable.Lookup(-823270276);
            }
        }
    }
}
