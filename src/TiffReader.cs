/// <summary>
/// Reads a TIFF header and its first image directory, recording dimensions, resolution, color
/// model, compression and sample layout, and then answers whether that combination is supported.
/// The constructor remembers the stream position, and every offset in the file is taken relative to
/// it. Absent tags keep the field defaults, and unhandled tags are skipped. The byte order is
/// chosen once from the header and passed to the static read helpers, which swap each value's bytes
/// when the flag is false.
/// </summary>
internal sealed class TiffReader
{
  private readonly long startPosition;
  private uint width;
  private uint height;
  private double xResolution;
  private double yResolution;

  public TiffReader(byte[] data)
    : this(new FontReader(new System.IO.MemoryStream(data)))
  {
  }

  /// <summary>
  /// These defaults stand when their tag is absent: one sample of 0 bits, ink set Cmyk with 4 inks,
  /// Chunky layout, compression None and unit Inch.
  /// </summary>
  private PhotometricInterpretation photometric = PhotometricInterpretation.Undefined;
  private ResolutionUnit resolutionUnit = ResolutionUnit.Inch;
  private TiffCompression compression = TiffCompression.None;
  private PlanarConfiguration planarConfiguration = PlanarConfiguration.Chunky;
  private InkSet inkSet = InkSet.Cmyk;
  private ushort samplesPerPixel = 1;
  private ushort numberOfInks = 4;
  private ushort[] bitsPerSample = new ushort[1];

  public TiffReader(FontReader reader)
  {
    // Offsets read from the file are added to this position, so the image may begin partway
    // through the stream.
    startPosition = reader.GetStream().Position;
    ReadDirectory(reader);
  }

  private void ReadDirectory(FontReader reader)
  {
    // bigEndian is true only when the first 16-bit value is 19789. The next value must be 42, or
    // parsing stops and every field keeps its default.
    bool bigEndian = reader.ReadInt16() == 19789;
    if (ReadUInt16(reader, bigEndian) != 42)
    {
      return;
    }
    uint directoryOffset = ReadUInt32(reader, bigEndian);
    reader.GetStream().Position = startPosition + directoryOffset;
    ushort entryCount = ReadUInt16(reader, bigEndian);
    long entryPosition = reader.GetStream().Position;
    // Each directory entry is 12 bytes; entryPosition is advanced before the entry is read, so the
    // next entry is found even after a seek to a value stored elsewhere.
    for (int entry = 0; entry < entryCount; entry++)
    {
      reader.GetStream().Position = entryPosition;
      entryPosition += 12;
      ushort tag = ReadUInt16(reader, bigEndian);
      ushort type = ReadUInt16(reader, bigEndian);
      uint count = ReadUInt32(reader, bigEndian);
      // Type 1 or 2 with count over 4, type 3 with count over 2, type 4 with count over 1, and
      // every type 5 are read from the stored offset; all others are read from the entry's own
      // field. A type 3 entry with count 3 is read from the offset.
      if (((type == 1 || type == 2) && count > 4) || (type == 3 && count > 2) || (type == 4 && count > 1) || type == 5)
      {
        uint valueOffset = ReadUInt32(reader, bigEndian);
        reader.GetStream().Position = startPosition + valueOffset;
      }
      switch (tag)
      {
        case 256:
          // Width and height are read as 16-bit values when type is 3 and as 32-bit values
          // otherwise.
          width = (type == 3) ? ReadUInt16(reader, bigEndian) : ReadUInt32(reader, bigEndian);
          break;
        case 257:
          height = (type == 3) ? ReadUInt16(reader, bigEndian) : ReadUInt32(reader, bigEndian);
          break;
        case 282:
          xResolution = ReadRational(reader, bigEndian);
          break;
        case 283:
          yResolution = ReadRational(reader, bigEndian);
          break;
        case 262:
          photometric = (PhotometricInterpretation)ReadUInt16(reader, bigEndian);
          break;
        case 296:
          resolutionUnit = (ResolutionUnit)ReadUInt16(reader, bigEndian);
          break;
        case 259:
          compression = (TiffCompression)ReadUInt16(reader, bigEndian);
          break;
        case 258:
          bitsPerSample = ReadUInt16Array(reader, bigEndian, count);
          break;
        case 284:
          planarConfiguration = (PlanarConfiguration)ReadUInt16(reader, bigEndian);
          break;
        case 277:
          samplesPerPixel = ReadUInt16(reader, bigEndian);
          break;
        case 332:
          inkSet = (InkSet)ReadUInt16(reader, bigEndian);
          break;
        case 334:
          numberOfInks = ReadUInt16(reader, bigEndian);
          break;
      }
    }
  }

  public static bool IsTiffHeader(byte[] data)
  {
    System.IO.MemoryStream stream = new System.IO.MemoryStream(data);
    try
    {
      // True when the first 16-bit value, read in BinaryReader's little-endian order, is 18761 or
      // 19789; data shorter than two bytes makes ReadInt16 throw EndOfStreamException.
      int marker = new System.IO.BinaryReader(stream).ReadInt16();
      return marker == 18761 || marker == 19789;
    }
    finally
    {
      ((System.IDisposable)stream).Dispose();
    }
  }

  private static ushort ReadUInt16(FontReader reader, bool bigEndian)
  {
    ushort value = reader.ReadUInt16();
    if (!bigEndian)
    {
      value = BitFlags.SwapBytes(value);
    }
    return value;
  }

  private static uint ReadUInt32(FontReader reader, bool bigEndian)
  {
    uint value = reader.ReadUInt32();
    if (!bigEndian)
    {
      value = BitFlags.SwapBytes(value);
    }
    return value;
  }

  private static ushort[] ReadUInt16Array(FontReader reader, bool bigEndian, uint count)
  {
    // Rejects a count that needs more 16-bit values than the remaining bytes hold: with 5 bytes
    // left, count 3 throws EndOfStreamException.
    long available = reader.GetStream().Length - reader.GetStream().Position;
    if (count > available / 2)
    {
      throw new System.IO.EndOfStreamException();
    }
    ushort[] values = new ushort[(int)count];
    for (int index = 0; index < values.Length; index++)
    {
      values[index] = ReadUInt16(reader, bigEndian);
    }
    return values;
  }

  private static double ReadRational(FontReader reader, bool bigEndian)
  {
    uint numerator = ReadUInt32(reader, bigEndian);
    uint denominator = ReadUInt32(reader, bigEndian);
    // A zero denominator yields 0 instead of a division error.
    return (denominator != 0) ? (numerator / denominator) : 0u;
  }

  public int GetWidth()
  {
    // A missing or zero width is reported as 100, and GetHeight does the same.
    if (width == 0)
    {
      return 100;
    }
    return (int)width;
  }

  public int GetHeight()
  {
    if (height == 0)
    {
      return 100;
    }
    return (int)height;
  }

  public double GetXResolution()
  {
    return xResolution;
  }

  public double GetYResolution()
  {
    return yResolution;
  }

  public bool IsSupported()
  {
    // Any resolution unit other than None, Inch or Centimeter rejects the image before the color
    // model is checked.
    if (resolutionUnit != ResolutionUnit.None && resolutionUnit != ResolutionUnit.Inch && resolutionUnit != ResolutionUnit.Centimeter)
    {
      return false;
    }
    return IsBilevel() || IsGrayscale() || IsPalette() || IsRgb() || IsCmyk();
  }

  private bool IsBilevel()
  {
    // A bit count of 0 also counts as bilevel, and that is the value left when tag 258 is absent.
    if (photometric == PhotometricInterpretation.WhiteIsZero || photometric == PhotometricInterpretation.BlackIsZero)
    {
      if (bitsPerSample[0] == 0 || bitsPerSample[0] == 1)
      {
        return compression == TiffCompression.None || compression == TiffCompression.CcittHuffman || compression == TiffCompression.CcittGroup3 || compression == TiffCompression.CcittGroup4 || compression == TiffCompression.Lzw || compression == TiffCompression.PackBits;
      }
    }
    return false;
  }

  private bool IsGrayscale()
  {
    if (photometric == PhotometricInterpretation.WhiteIsZero || photometric == PhotometricInterpretation.BlackIsZero)
    {
      if (bitsPerSample[0] == 4 || bitsPerSample[0] == 8 || bitsPerSample[0] == 16)
      {
        return compression == TiffCompression.None || compression == TiffCompression.CcittHuffman || compression == TiffCompression.PackBits;
      }
    }
    return false;
  }

  private bool IsPalette()
  {
    if (photometric == PhotometricInterpretation.Palette)
    {
      if (bitsPerSample[0] == 1 || bitsPerSample[0] == 4 || bitsPerSample[0] == 8)
      {
        return compression == TiffCompression.None || compression == TiffCompression.Lzw || compression == TiffCompression.PackBits;
      }
    }
    return false;
  }

  private bool IsRgb()
  {
    // RGB, and CMYK below, need Chunky layout and one bits-per-sample entry per sample, all equal
    // to 8 or 16; CMYK also needs ink set Cmyk with 4 inks.
    return photometric == PhotometricInterpretation.Rgb && planarConfiguration == PlanarConfiguration.Chunky && bitsPerSample.Length == samplesPerPixel && HasUniformBitsPerSample() && (compression == TiffCompression.None || compression == TiffCompression.Lzw || compression == TiffCompression.OldJpeg || compression == TiffCompression.PackBits);
  }

  private bool IsCmyk()
  {
    return photometric == PhotometricInterpretation.Cmyk && planarConfiguration == PlanarConfiguration.Chunky && inkSet == InkSet.Cmyk && numberOfInks == 4 && bitsPerSample.Length == samplesPerPixel && HasUniformBitsPerSample() && (compression == TiffCompression.None || compression == TiffCompression.Lzw || compression == TiffCompression.OldJpeg || compression == TiffCompression.PackBits);
  }

  private bool HasUniformBitsPerSample()
  {
    // The first entry must be 8 or 16 and every other entry must equal it: [8, 8, 8] passes, while
    // [8, 8, 16] and [4, 4, 4] fail.
    bool uniform = bitsPerSample[0] == 8 || bitsPerSample[0] == 16;
    for (int index = 0; index < bitsPerSample.Length; index++)
    {
      uniform = uniform && bitsPerSample[index] == bitsPerSample[0];
    }
    return uniform;
  }
}
