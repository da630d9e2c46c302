/*
 * Checks JalraliaImaging on pages from TestImages, whose dark block and line bands make sizes and
 * pixel positions predictable. The tests cover automatic and manual crop, binarizing, format
 * conversion and detection, JPEG quality, classification, rotation with flips, automatic
 * orientation, line levelling, resizing, blank detection, and the rejection of bytes that are not
 * an image. Each test gets a new imaging object, which is disposed after it.
 */
using System;
using System.Drawing;
using System.IO;
using Jalralia.SDK.Common;
using Jalralia.SDK.DocumentUtilities.Imaging;
using Jalralia.SDK.Imaging;
using Xunit;

namespace Jalralia.SDK.Tests
{
    public class ImagingTests : IDisposable
    {
        private readonly JalraliaImaging m_imaging = new JalraliaImaging();

        public void Dispose()
        {
            m_imaging.Dispose();
        }

        /// <summary>
        /// Takes only width and height from the image information; resolution and depth are
        /// dropped.
        /// </summary>
        private Size SizeOf(byte[] image)
        {
            m_imaging.GetImageInformation(image, out int width, out int height, out int hRes, out int vRes, out int depth);
            return new Size(width, height);
        }

        [Fact]
        public void CleansAPageAndReadsItBack()
        {
            byte[] page = TestImages.Page(400, 300);

            byte[] cropped = m_imaging.Crop(page, false);
            byte[] binarized = m_imaging.Binarize(cropped, 50);
            m_imaging.GetImageInformation(binarized, out int width, out int height, out int hRes, out int vRes, out int depth);
            m_imaging.GetImageFormatFromBuffer(m_imaging.ConvertImageFormat(binarized, JalraliaImageFormat.Tiff), out JalraliaImageFormat format);

            // On a 400x300 page the content starts at x 40 and the line bands run 280 px wide, so
            // the automatic crop is 280 wide. The block starts at y 30 and the last band ends at y
            // 240, a height of 210, which falls inside 200 to 230.
            Assert.Equal(280, width);
            Assert.InRange(height, 200, 230);
            // After binarizing, the image has one bit per pixel.
            Assert.Equal(1, depth);
            Assert.Equal(JalraliaImageFormat.Tiff, format);
            // A JPEG written at quality 35 must be detected as 35.
            Assert.Equal(35, m_imaging.DetectJPEGCompressionFactor(m_imaging.CompressJpegImage(page, JalraliaImageFormat.Png, 35)));
            m_imaging.AutoClassify(TestImages.Page(350, 200), m_imaging.Binarize(TestImages.Page(350, 200), 50), out JalraliaDocumentType type);
            // A 350x200 page is expected to be classed as a business card.
            Assert.Equal(JalraliaDocumentType.BusinessCard, type);
        }

        /// <summary>
        /// On the 400x300 page the block fills x 40..139 and y 30..79. Turning right maps (x, y) to
        /// (299 - y, x), which puts the block at x 220..269, y 40..139, containing (255, 45).
        /// Flipped mirrors x to 399 - x, giving x 260..359. RightFlipped mirrors the turned image
        /// to x 30..79, which shows the flip comes after the turn.
        /// </summary>
        [Theory]
        [InlineData(ImageRotation.None, 400, 300, 45, 35)]
        [InlineData(ImageRotation.Right, 300, 400, 255, 45)]
        [InlineData(ImageRotation.Down, 400, 300, 355, 255)]
        [InlineData(ImageRotation.Left, 300, 400, 45, 355)]
        [InlineData(ImageRotation.Flipped, 400, 300, 355, 35)]
        [InlineData(ImageRotation.RightFlipped, 300, 400, 45, 45)]
        public void RotationTurnsClockwiseAndFlipsAfterTurning(ImageRotation rotation, int width, int height, int darkX, int darkY)
        {
            using (Bitmap rotated = TestImages.Decode(m_imaging.Rotate(TestImages.Page(400, 300), rotation)))
            {
                Assert.Equal(new Size(width, height), rotated.Size);
                Assert.True(TestImages.IsDark(rotated, darkX, darkY), "the dark block is not where the rotation puts it");
            }
        }

        [Fact]
        public void AutoTurnsSidewaysTextUprightAndTheSlopeLevelsItsLines()
        {
            using (Bitmap upright = TestImages.TextPage())
            using (Bitmap sideways = TestImages.TextPage())
            {
                // Turned a quarter clockwise, the text stands sideways. Auto must bring it back to
                // the exact upright image, compared on every third pixel.
                sideways.RotateFlip(RotateFlipType.Rotate90FlipNone);
                using (Bitmap turned = TestImages.Decode(m_imaging.Rotate(TestImages.Encode(sideways), ImageRotation.Auto)))
                {
                    Assert.Equal(upright.Size, turned.Size);
                    for (int y = 0; y < upright.Height; y += 3)
                        for (int x = 0; x < upright.Width; x += 3)
                            Assert.Equal(TestImages.IsDark(upright, x, y), TestImages.IsDark(turned, x, y));
                }
            }
            using (var sloped = new Bitmap(1000, 600))
            {
                using (var graphics = Graphics.FromImage(sloped))
                {
                    graphics.Clear(Color.White);
                    // A black band 6 px thick runs from y 350 at the left edge to y 250 at the
                    // right: 100 px over 1000 px. Columns 600 px apart therefore differ by 60 px
                    // before levelling.
                    graphics.FillPolygon(Brushes.Black, new[] { new Point(0, 350), new Point(1000, 250), new Point(1000, 256), new Point(0, 356) });
                }
                using (Bitmap levelled = TestImages.Decode(m_imaging.Rotate(TestImages.Encode(sloped), ImageRotation.None, 100)))
                {
                    int left = levelled.Width / 2 - 300, right = levelled.Width / 2 + 300;
                    // After the call, the band's mean height at the two sample columns may differ
                    // by at most 6 px.
                    Assert.InRange(LineHeight(levelled, left) - LineHeight(levelled, right), -6, 6);
                }
            }
        }

        /// <summary>
        /// Returns the mean row of the dark pixels in one column.
        /// </summary>
        private static double LineHeight(Bitmap bitmap, int x)
        {
            double sum = 0;
            int count = 0;
            for (int y = 0; y < bitmap.Height; y++)
                if (TestImages.IsDark(bitmap, x, y))
                {
                    sum += y;
                    count++;
                }
            return sum / count;
        }

        [Fact]
        public void ManualCropCutsTheRegionAndRefusesOneOutsideTheImage()
        {
            byte[] page = TestImages.Page(400, 300);

            using (Bitmap cropped = TestImages.Decode(m_imaging.Crop(page, new Rectangle(40, 30, 100, 50))))
            {
                Assert.Equal(new Size(100, 50), cropped.Size);
                // The region (40, 30, 100, 50) is exactly the dark block, so its corner pixel is
                // dark.
                Assert.True(TestImages.IsDark(cropped, 0, 0));
            }
            // The region reaches x 450 and y 350, beyond the 400x300 page.
            var error = Assert.Throws<ArgumentException>(() => m_imaging.Crop(page, new Rectangle(350, 250, 100, 100)));
            Assert.Equal("cropRegion", error.ParamName);
        }

        [Fact]
        public void ResizeKeepsTheRatioInsideTheBox()
        {
            byte[] page = TestImages.Page(400, 300);

            // Fitting 400x300 into 100x100 uses scale min(100/400, 100/300) = 0.25, giving 100x75.
            // Fitting it into 500x60 uses min(1.25, 0.2) = 0.2, giving 80x60.
            Assert.Equal(new Size(100, 75), SizeOf(m_imaging.Resize(page, 100, 100)));
            Assert.Equal(new Size(80, 60), SizeOf(m_imaging.Resize(page, 500, 60)));
        }

        [Fact]
        public void BlankOnlyWhenNoContentIsLeft()
        {
            // With content false, the page is only the light background.
            Assert.True(m_imaging.IsBlankPage(TestImages.Page(400, 300, false)));
            Assert.False(m_imaging.IsBlankPage(TestImages.Page(400, 300)));
        }

        [Fact]
        public void BytesThatAreNoImageGiveInvalidData()
        {
            byte[] garbage = new byte[64];
            // The fixed seed gives the same 64 bytes on every run.
            new Random(1).NextBytes(garbage);

            Assert.Throws<InvalidDataException>(() => m_imaging.Rotate(garbage, ImageRotation.Right));
            Assert.Throws<InvalidDataException>(() => m_imaging.GetImageFormatFromBuffer(garbage, out JalraliaImageFormat format));
        }
    }
}
