/*
 * Feeds RunLengthStream 300 bytes in three writes of 200, 1 and 99, then decodes the output by its
 * length byte. 0 to 127 copies the next length + 1 bytes, 129 to 255 repeats the next byte 257 -
 * length times, and 128 ends the data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace Xps.Tests
{
    public class RunLengthStreamTests
    {
        [Fact]
        public void RunLengthOutputDecodesBackWithOneEndMarker()
        {
            byte[] data = new byte[300];
            Random random = new Random(5);
            for (int i = 0; i < data.Length; i++)
                data[i] = i < 150 ? (byte)7 : (byte)random.Next(4);
            MemoryStream output = new MemoryStream();
            RunLengthStream encoder = new RunLengthStream(output);
            encoder.Write(data, 0, 200);
            encoder.Write(data, 200, 1);
            encoder.Write(data, 201, 99);
            encoder.Close();

            byte[] encoded = output.ToArray();
            List<byte> decoded = new List<byte>();
            int index = 0;
            while (encoded[index] != 128)
            {
                int length = encoded[index++];
                if (length < 128)
                {
                    for (int i = 0; i <= length; i++)
                        decoded.Add(encoded[index++]);
                }
                else
                {
                    for (int i = 0; i < 257 - length; i++)
                        decoded.Add(encoded[index]);
                    index++;
                }
            }
            // Decoding must stop on the final byte, so the end marker closes the output and
            // nothing follows it.
            Assert.Equal(encoded.Length - 1, index);
            Assert.Equal(data, decoded.ToArray());
        }
    }
}
