/*
 * Builds the test pages as PNG bytes or bitmaps and checks their pixels. Page draws on a 24-bit
 * bitmap and encodes it, and TextPage returns a bitmap that the caller must dispose. Encode and
 * Decode convert between bytes and bitmaps, and IsDark is the threshold used by every pixel check.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Jalralia.SDK.Tests
{
    /// <summary>
    /// Pages made for the tests: a light page with a dark block in its top-left corner and
    /// text-like lines below it, or an empty one.
    /// </summary>
    internal static class TestImages
    {
        public static byte[] Page(int width, int height, bool content = true)
        {
            using (var bitmap = new Bitmap(width, height, PixelFormat.Format24bppRgb))
            using (var graphics = Graphics.FromImage(bitmap))
            {
                graphics.Clear(Color.FromArgb(235, 235, 230));
                if (content)
                {
                    // For a 400x300 page the block covers x 40..139, y 30..79. The bands start at
                    // y 100 and repeat every 15 px while below 240; each is 280 wide and 6 high,
                    // so the last ends at y 240.
                    graphics.FillRectangle(Brushes.Black, width / 10, height / 10, width / 4, height / 6);
                    for (int y = height / 3; y < height * 8 / 10; y += height / 20)
                        graphics.FillRectangle(Brushes.DarkSlateGray, width / 10, y, width * 7 / 10, height / 60 + 1);
                }
                return Encode(bitmap);
            }
        }

        /// <summary>A letter in lines of text (DejaVu Serif), as 32-bit bitmap.</summary>
        public static Bitmap TextPage()
        {
            // Twenty-five lines cycle through the four strings, 21.6 px apart starting at y 20.
            string[] lines = { "Dear customer, thank you for your order of the scanner,", "which was shipped today by the quickest post we have.",
                               "Please keep this letter with your receipt: the guarantee", "begins on the day of delivery and lasts for two years." };
            var bitmap = new Bitmap(800, 600, PixelFormat.Format32bppArgb);
            using (var graphics = Graphics.FromImage(bitmap))
            using (var font = new Font("DejaVu Serif", 12))
            {
                graphics.Clear(Color.White);
                for (int i = 0; i < 25; i++)
                    graphics.DrawString(lines[i % lines.Length], font, Brushes.Black, 20, 20 + i * 21.6f);
            }
            return bitmap;
        }

        public static byte[] Encode(Bitmap bitmap)
        {
            var stream = new MemoryStream();
            bitmap.Save(stream, ImageFormat.Png);
            return stream.ToArray();
        }

        public static Bitmap Decode(byte[] image)
        {
            return new Bitmap(new MemoryStream(image));
        }

        public static bool IsDark(Bitmap bitmap, int x, int y)
        {
            // The background (235, 235, 230) has a brightness of about 0.91. Black is 0 and
            // DarkSlateGray about 0.25, so the block and the bands count as dark.
            return bitmap.GetPixel(x, y).GetBrightness() < 0.3f;
        }
    }
}
