/*
 * Pulls embedded image bytes out of a binary container held in a byte array, returning null when a
 * header check fails. ExtractResource reads a fixed header, maps a type code through GetImageKind,
 * and skips length-prefixed tables whose layout depends on the kind. It then requires the image to
 * end exactly at the buffer's end, and Decrypt XORs the bytes in place when an option flag asks
 * for it.
 */
using System.IO;

internal sealed class ResourceUnpacker {
	public static byte[] ExtractResource(byte[] blip) {
		if (blip == null || blip.Length == 0) return null;
		using (MemoryStream ms = new MemoryStream(blip)) {
			using (BinaryReader reader = new BinaryReader(ms)) {
				// The first field must equal the whole buffer's length; a buffer too short for
				// these header reads raises EndOfStreamException instead of returning null.
				if (reader.ReadInt32() != reader.BaseStream.Length) return null; // container isn't correct
				int imageLength = reader.ReadInt32();
				
				ImageKind imageType = GetImageKind(reader.ReadInt32());
				if (imageType == ImageKind.Null) return null;

				int options = reader.ReadInt32();
				reader.BaseStream.Position += 18;

				// image signature
				if (reader.ReadInt16() != 0x504C) return null;
				reader.BaseStream.Position += 46;

				short firstTableLength = reader.ReadInt16(); reader.BaseStream.Position += firstTableLength + 2;
				short secondTableLength = reader.ReadInt16(); reader.BaseStream.Position += secondTableLength + 2;
				short thirdTableLength = reader.ReadInt16(); reader.BaseStream.Position += thirdTableLength + 2;
				short fourthTableLength = reader.ReadInt16(); reader.BaseStream.Position += fourthTableLength;
				// WMF and PNG kinds carry extra tables after the common four; EMF goes straight to
				// the content check.
				if (imageType == ImageKind.WMF || imageType == ImageKind.PNG) {
					reader.BaseStream.Position += 2;
					short extraTableLength = reader.ReadInt16(); reader.BaseStream.Position += extraTableLength;
					if (imageType == ImageKind.PNG) {
						reader.BaseStream.Position += 10;
						short filterLength = reader.ReadInt16(); reader.BaseStream.Position += filterLength;
						reader.BaseStream.Position += 4;
						int blockLength = reader.ReadInt32(); reader.BaseStream.Position += blockLength;
					}
				}

				// content must be here
				if (reader.BaseStream.Position + imageLength != reader.BaseStream.Length) return null;

				if (BitFlags.HasFlags(options, 4)) return null;

				byte[] image = reader.ReadBytes(imageLength);
				
				// XOR with 80 is its own inverse, so running Decrypt twice restores the input.
				if (BitFlags.HasFlags(options, 0x10000000)) Decrypt(image);

				return image;
			}
		}
	}

	private static ImageKind GetImageKind(int v) {
		switch (v) {
			case 65536: return ImageKind.EMF;
			case 131073: return ImageKind.WMF;
			case 131074: return ImageKind.PNG;
			default: return ImageKind.Null;
		}
	}

	private static void Decrypt(byte[] image) {
		for (int i = 0; i < image.Length; i++) {
			unchecked {
				image[i] = (byte)(image[i] ^ 80);
			}
		}
	}

}
