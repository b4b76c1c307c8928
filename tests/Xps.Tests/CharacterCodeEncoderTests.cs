using System.Drawing;
using System.IO;
using Xunit;

namespace Xps.Tests
{
    public class CharacterCodeEncoderTests
    {
        [Fact]
        public void CodesFollowFirstUseAndAFaceWithoutGlyphIndicesIsWrittenWhole()
        {
            FontMetrics2 face = FontManager.GetInstance().GetFontFromName("Liberation Sans", FontStyle.Regular, string.Empty);
            CharacterCodeEncoder pdf = new CharacterCodeEncoder(face, false, true);
            CharacterCodeEncoder strict = new CharacterCodeEncoder(face, false, false);

            Assert.Equal(1, pdf.EncodeCharacter('B'));
            Assert.Equal(2, pdf.EncodeCharacter('A'));
            Assert.Equal(1, pdf.EncodeCharacter('B'));
            // A character the face has no glyph for is the missing glyph, or has no code at all.
            Assert.Equal(0, pdf.EncodeCharacter('\u4E00'));
            Assert.Equal(-1, strict.EncodeCharacter('\u4E00'));
            // For outlines it takes the fallback glyph, the space.
            Assert.Equal(strict.GetGlyphIndex(' '), strict.GetGlyphIndex('\u4E00'));

            MemoryStream written = new MemoryStream();
            pdf.WriteFont(written, true, false);
            Assert.Equal(File.ReadAllBytes(((StringFontSource)face.GetFontFile()).GetName()), written.ToArray());
        }
    }
}
