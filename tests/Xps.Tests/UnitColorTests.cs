/*
 * Checks UnitConverter's unit and colour helpers, plus Color2's packing, clamping, compositing and
 * named colours, against hand-worked values.
 */
using System;
using System.Drawing;
using Xunit;

namespace Xps.Tests
{
    public class UnitColorTests
    {
        [Fact]
        public void PointsToPixelsScalesByDpiOver72()
        {
            // 36 points at 300 dpi is 36 * 300 / 72 = 150. With no dpi given, 72 points give 96,
            // as at 96 dpi.
            Assert.Equal(150d, UnitConverter.PointsToPixels(36d, 300d), 10);
            Assert.Equal(96, UnitConverter.PointsToRoundedPixels(72d));
        }

        [Fact]
        public void PixelCountRoundsUpAndIsAtLeastOne()
        {
            // 0.8 points at 96 dpi is about 1.07 pixels, rounded up to 2. A negative size still
            // yields 1.
            Assert.Equal(2, UnitConverter.PointsToPixelCount(0.8, 96d));
            Assert.Equal(1, UnitConverter.PointsToPixelCount(-5d, 96d));
        }

        [Fact]
        public void ScaleSizeToPixelsRejectsNonPositiveScale()
        {
            // Scale 0 throws. 72 x 36 points times 2 at 100 dpi is 144 * 100 / 72 = 200 by 100.
            Assert.Throws<ArgumentOutOfRangeException>(() => UnitConverter.ScaleSizeToPixels(new SizeF(10f, 10f), 0f, 96d));
            Assert.Equal(new Size(200, 100), UnitConverter.ScaleSizeToPixels(new SizeF(72f, 36f), 2f, 100d));
        }

        [Fact]
        public void DoubleToFixedPointIs16Dot16AndClamps()
        {
            // In 16.16 form, 1.5 * 65536 = 98304. 1e9 is out of range and clamps to int.MaxValue.
            Assert.Equal(98304, UnitConverter.DoubleToFixedPoint(1.5));
            Assert.Equal(int.MaxValue, UnitConverter.DoubleToFixedPoint(1e9));
            Assert.Equal(1.5, UnitConverter.FixedPointToDouble(98304));
        }

        [Fact]
        public void EmuAndTwipsConvertAt635PerTwip()
        {
            // One point is 12700 EMU, so 1.5 points is 19050. 12700 EMU / 635 is 20 twips, and
            // 914400 EMU is one inch.
            Assert.Equal(19050, UnitConverter.PointsToRoundedEmu(1.5));
            Assert.Equal(20, UnitConverter.EmuToRoundedTwips(12700));
            Assert.Equal(1d, UnitConverter.EmuToInches(914400));
        }

        [Fact]
        public void SixtyThousandthsOfADegreeConvertToRadiansAndBack()
        {
            // 90 degrees is 5,400,000 sixty-thousandths, which maps to pi / 2.
            Assert.Equal(Math.PI / 2, UnitConverter.SixtyThousandthsToAngle(90d * 60000d), 12);
            Assert.Equal(90d * 60000d, UnitConverter.AngleToSixtyThousandths(Math.PI / 2), 6);
        }

        [Fact]
        public void NormalizeColorTripleMakesTranslucentColourOpaque()
        {
            // Alpha 128 is raised to 255 while red, green and blue stay unchanged.
            Color2 result = UnitConverter.NormalizeColorTriple(new Color2(128, 10, 20, 30));
            Assert.Equal(new Color2(255, 10, 20, 30), result);
        }

        [Fact]
        public void Color2PacksArgbAndComparesByValue()
        {
            // 0x80112233 splits into alpha 0x80, then 0x11, 0x22 and 0x33, the order in which the
            // four accessors are checked.
            Color2 color = new Color2(unchecked((int)0x80112233));
            Assert.Equal(new[] { 0x80, 0x11, 0x22, 0x33 }, new[] { color.qvf(), color.hub(), color.huc(), color.hud() });
            Assert.True(color == Color2.FromArgb(0x80, 0x11, 0x22, 0x33));
            Assert.Equal(Color.FromArgb(0x80, 0x11, 0x22, 0x33), color.ToColor());
        }

        [Fact]
        public void Color2WithAlphaKeepsRgbOfOther()
        {
            // Alpha 7 comes from the first argument; red, green and blue come from the second.
            Assert.Equal(new Color2(7, 1, 2, 3), new Color2(7, new Color2(200, 1, 2, 3)));
        }

        [Fact]
        public void Color2ComponentsAreClampedToByteRange()
        {
            // 300 clamps to 255 and -4 to 0.
            Color2 color = new Color2(255, 300, -4, 128);
            Assert.Equal(255, color.hub());
            Assert.Equal(0, color.huc());
        }

        [Fact]
        public void HuaCompositesOverBackground()
        {
            // Half-transparent red over opaque white gives opaque pink.
            Color2 result = Color2.CompositeOver(new Color2(128, 255, 0, 0), new Color2(255, 255, 255, 255));
            // Red at alpha 128 leaves 255 - 128 = 127 of white's green and blue showing through,
            // while red stays 255.
            Assert.Equal(new Color2(255, 255, 127, 127), result);
        }

        [Fact]
        public void NamedColoursFollowTheWebColourTable()
        {
            // 0xFFF0F8FF and 0xFF9ACD32 are the web colour values of AliceBlue and YellowGreen;
            // Transparent has alpha 0.
            Assert.Equal(new Color2(unchecked((int)0xFFF0F8FF)), Color2.AliceBlue);
            Assert.Equal(new Color2(unchecked((int)0xFF9ACD32)), Color2.YellowGreen);
            Assert.Equal(0, Color2.Transparent.qvf());
        }
    }
}
