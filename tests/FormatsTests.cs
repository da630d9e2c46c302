/*
 * Checks JalraliaFormats on small PNG pages of known sizes. It covers joining pages into a PDF or
 * a multi-page TIFF, extracting, inserting, deleting and loading pages, and the exceptions raised
 * for bad input. Pages are told apart by their pixel size, read by decoding the bytes from
 * LoadPage, so each check compares lists of sizes. xUnit builds a new instance for each test, so
 * every test gets its own temporary folder and formats object, which is disposed after it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Jalralia.SDK.DocumentUtilities.Formats;
using Jalralia.SDK.Imaging;
using Xunit;

namespace Jalralia.SDK.Tests
{
    public class FormatsTests : IDisposable
    {
        private readonly string m_folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "jalralia-formats-" + Guid.NewGuid().ToString("N"))).FullName;
        /// <summary>
        /// Output pages are PNG, which PageSize decodes through TestImages.Decode.
        /// </summary>
        private readonly JalraliaFormats m_formats = new JalraliaFormats(new DocumentFormatOptions { OutputImageFormat = JalraliaImageFormat.Png });

        public void Dispose()
        {
            m_formats.Dispose();
        }

        private string Image(int width, int height)
        {
            // The file name holds the size, so two calls with the same size write the same file.
            string path = Path.Combine(m_folder, width + "x" + height + ".png");
            File.WriteAllBytes(path, TestImages.Page(width, height));
            return path;
        }

        private string[] ThreeImages()
        {
            // Three different sizes in a fixed order, so a page's size tells which input it came
            // from.
            return new[] { Image(200, 100), Image(120, 160), Image(300, 300) };
        }

        private Size PageSize(string document, int page)
        {
            using (Bitmap image = TestImages.Decode(m_formats.LoadPage(document, page)))
                return image.Size;
        }

        [Fact]
        public void BuildsAPdfAndExtractsItsPages()
        {
            string pdf = Path.Combine(m_folder, "joined.pdf");
            m_formats.CreatePDF(ThreeImages(), pdf);

            // Extract writes each page to its own file and returns their paths in page order.
            m_formats.Extract(pdf, Path.Combine(m_folder, "pages"), out string[] pages);

            Assert.Equal(3, m_formats.GetNumberOfPages(pdf));
            Assert.Equal(3, pages.Length);
            using (Bitmap second = new Bitmap(pages[1]))
                Assert.Equal(new Size(120, 160), second.Size);
        }

        [Theory]
        [InlineData("joined.tif", 1)]
        [InlineData("joined.pdf", 1)]
        [InlineData("joined.tif", 0)]
        public void InsertAndDeleteMoveThePagesInEitherFormat(string name, int at)
        {
            // The input, the insertion result and the deletion result are three separate files, so
            // the source stays available for checking.
            string document = Path.Combine(m_folder, name), inserted = Path.Combine(m_folder, "inserted-" + name), deleted = Path.Combine(m_folder, "deleted-" + name);
            if (name.EndsWith(".tif"))
                m_formats.CreateMultiPageTiff(ThreeImages(), document);
            else
                m_formats.CreatePDF(ThreeImages(), document);

            m_formats.InsertPage(document, Image(80, 40), at, inserted);
            m_formats.DeletePage(inserted, 0, deleted);

            var sizes = new List<Size> { new Size(200, 100), new Size(120, 160), new Size(300, 300) };
            // For at = 1 the expected order is 200x100, 80x40, 120x160, 300x300, and deleting page
            // 0 then drops the first size. With at = 0 the deletion removes the inserted page
            // again.
            sizes.Insert(at, new Size(80, 40));
            // The source still has its original second page, so InsertPage did not change its
            // input.
            Assert.Equal(new Size(120, 160), PageSize(document, 1));
            Assert.Equal(sizes, Enumerable.Range(0, m_formats.GetNumberOfPages(inserted)).Select(page => PageSize(inserted, page)));
            sizes.RemoveAt(0);
            Assert.Equal(sizes, Enumerable.Range(0, m_formats.GetNumberOfPages(deleted)).Select(page => PageSize(deleted, page)));
        }

        [Fact]
        public void RefusesAnEmptyListAnExistingOutputAndAPageOutOfRange()
        {
            string pdf = Path.Combine(m_folder, "joined.pdf");
            m_formats.CreatePDF(ThreeImages(), pdf);

            Assert.Throws<InvalidDataException>(() => m_formats.CreateMultiPageTiff(new string[0], Path.Combine(m_folder, "empty.tif")));
            // The PDF was already written above, so a second CreatePDF to the same path must be
            // refused.
            Assert.Throws<InvalidDataException>(() => m_formats.CreatePDF(ThreeImages(), pdf));
            // Page numbers start at 0, so page 3 is past the last of three pages.
            Assert.Equal("pageNo", Assert.Throws<ArgumentException>(() => m_formats.LoadPage(pdf, 3)).ParamName);
        }

        [Fact]
        public void MissingAndNonImageInputsAreReported()
        {
            string text = Path.Combine(m_folder, "note.txt");
            File.WriteAllText(text, "no image here");

            Assert.Throws<FileNotFoundException>(() => m_formats.GetNumberOfPages(Path.Combine(m_folder, "missing.pdf")));
            // A text file given as an image is refused as invalid data.
            Assert.Throws<InvalidDataException>(() => m_formats.CreatePDF(new[] { text }, Path.Combine(m_folder, "out.pdf")));
        }
    }
}
