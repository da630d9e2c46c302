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
                    graphics.FillRectangle(Brushes.Black, width / 10, height / 10, width / 4, height / 6);
                    for (int y = height / 3; y < height * 8 / 10; y += height / 20)
                        graphics.FillRectangle(Brushes.DarkSlateGray, width / 10, y, width * 7 / 10, height / 60 + 1);
                }
                var stream = new MemoryStream();
                bitmap.Save(stream, ImageFormat.Png);
                return stream.ToArray();
            }
        }

        public static Bitmap Decode(byte[] image)
        {
            return new Bitmap(new MemoryStream(image));
        }

        public static bool IsDark(Bitmap bitmap, int x, int y)
        {
            return bitmap.GetPixel(x, y).GetBrightness() < 0.3f;
        }
    }
}
