/*
 * Reserialize parses a packed binary layout into segment records, per-segment values and
 * per-channel point lists, then passes them to Encode, which writes every field with WriteInt16.
 * Headers and tables are read byte-aligned through a BinaryCursor, while point data is read bit by
 * bit through a BitReader. The two positions are handed back and forth once per channel. The input
 * must be consumed exactly, and Encode accepts only versions 0 and 1.
 */
using System;

internal sealed class ModelCodec {
	public ModelCodec() {
	}

	public static byte[] Reserialize(byte[] a) {
		BinaryCursor cursor = new BinaryCursor(a);
		ushort version = cursor.ReadUInt16();
		ushort channelCount = cursor.ReadUInt16();
		ushort segmentCount = cursor.ReadUInt16();
		ModelCodec.SegmentInfo[] segments = new ModelCodec.SegmentInfo[(int)segmentCount];
		for (int i = 0; i < segmentCount; i++) {
			segments[i] = default(ModelCodec.SegmentInfo);
			segments[i].factorA = cursor.ReadByte();
			segments[i].factorB = cursor.ReadByte();
			segments[i].factorC = cursor.ReadByte();
			segments[i].factorD = cursor.ReadByte();
		}

		ushort[] segmentValues = new ushort[(int)segmentCount];
		for (int i = 0; i < segmentCount; i++) {
			segmentValues[i] = cursor.ReadUInt16();
		}

		ModelCodec.ChannelData[] channels = new ModelCodec.ChannelData[(int)channelCount];
		BitReader bits = new BitReader(a, true);
		for (int c = 0; c < channelCount; c++) {
			ModelCodec.ChannelData channel = new ModelCodec.ChannelData();
			channel.pointCount = cursor.ReadUInt16();
			channels[c] = channel;
			short scaleX = cursor.ReadInt16();
			short scaleY = cursor.ReadInt16();
			bits.SetBytePosition(cursor.GetPosition());
			channel.points = new ModelCodec.SegmentPoint[(int)channel.pointCount];
			// Point indices are delta-coded: each decoded delta is added to one past the previous
			// index, starting from 8, so deltas 0, 0, 2 give indices 8, 9, 12.
			int nextIndex = 8;
			for (int p = 0; p < channel.pointCount; p++) {
				sbyte indexDelta = ReadSignedUnary(bits);
				sbyte deltaX = ReadSignedUnary(bits);
				sbyte deltaY = ReadSignedUnary(bits);
				int index = indexDelta + nextIndex;
				// The base offsets multiply the index by the channel's scale, add 1024 and divide
				// by 2048. Index 8 with scale 256 gives 3072 / 2048 = 1.5, truncated to 1, and the
				// Y base becomes -1 because the numerator is negated before the cast.
				int baseX = (int)(((double)index * (double)scaleX + 1024.0) / 2048.0);
				int baseY = (int)(-((double)index * (double)scaleY + 1024.0) / 2048.0);
				channel.points[p] = default(ModelCodec.SegmentPoint);
				channel.points[p].index = (ushort)index;
				channel.points[p].offsetX = (short)(baseX + deltaX);
				channel.points[p].offsetY = (short)(baseY + deltaY);
				if (p == 0) {
					channel.startIndex = (byte)index;
				}

				channel.endIndex = (byte)index;
				nextIndex = index + 1;
			}

			// The cursor resumes at the byte position the bit reader reached, so the next channel
			// header is read from there.
			cursor.SetPosition(bits.GetBytePosition());
		}

		// Parsing must end exactly at the end of the buffer; leftover bytes or an overrun both
		// throw.
		if (cursor.GetPosition() != a.Length) {
			throw new InvalidOperationException(StringTable.Lookup(-823266902));
		}

		return ModelCodec.Encode(version, segments, segmentValues, channels);
	}

	private static byte[] Encode(ushort version, ModelCodec.SegmentInfo[] segments, ushort[] segmentValues, ModelCodec.ChannelData[] channels) {
		if (version != 0 && version != 1) {
			throw new ArgumentException(StringTable.Lookup(-823265725));
		}

		// The output buffer is sized up front from the counts: 6 for the header, then per-segment,
		// per-value, per-channel and per-point terms.
		int size = 6 + 4 * segments.Length + 2 * segmentValues.Length + 4 * channels.Length;
		for (int c = 0; c < channels.Length; c++) {
			size += channels[c].points.Length * 6;
		}

		byte[] result = new byte[size];
		BitWriter2 writer = new BitWriter2(result);
		writer.WriteInt16(version);
		writer.WriteInt16((ushort)channels.Length);
		writer.WriteInt16((ushort)segments.Length);
		for (int s = 0; s < segments.Length; s++) {
			ModelCodec.SegmentInfo segment = segments[s];
			writer.WriteInt16(segment.factorA);
			writer.WriteInt16(segment.factorB);
			writer.WriteInt16(segment.factorC);
			writer.WriteInt16(segment.factorD);
		}

		for (int s = 0; s < segmentValues.Length; s++) {
			writer.WriteInt16(segmentValues[s]);
		}

		for (int c = 0; c < channels.Length; c++) {
			ModelCodec.ChannelData channel = channels[c];
			writer.WriteInt16(channel.pointCount);
			writer.WriteInt16(channel.startIndex);
			writer.WriteInt16(channel.endIndex);
			for (int p = 0; p < channel.points.Length; p++) {
				ModelCodec.SegmentPoint point = channel.points[p];
				writer.WriteInt16(point.index);
				writer.WriteInt16(point.offsetX);
				writer.WriteInt16(point.offsetY);
			}
		}

		return result;
	}

	/// <summary>
	/// Reads a unary magnitude and then a sign. Each 1 bit adds one until a 0 bit ends the run, and
	/// a nonzero magnitude is followed by one sign bit where 0 means negative. So bits 1,1,0,0 give
	/// -2 and 1,0,1 give 1, while a lone 0 gives 0 and no sign bit is read.
	/// </summary>
	private static sbyte ReadSignedUnary(BitReader a) {
		sbyte b = 0;
		while (a.ReadBit()) {
			b++;
		}

		if (b != 0 && !a.ReadBit()) {
			b *= -1;
		}

		return b;
	}

	private sealed class ChannelData {
		public ushort pointCount;
		public byte startIndex;
		public byte endIndex;
		public ModelCodec.SegmentPoint[] points;
		public ChannelData() {
		}
	}

	private struct SegmentInfo {
		public byte factorA;
		public byte factorB;
		public byte factorC;
		public byte factorD;
	}

	private struct SegmentPoint {
		public ushort index;
		public short offsetX;
		public short offsetY;
	}
}
