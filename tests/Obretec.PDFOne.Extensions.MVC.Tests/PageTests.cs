/*
 * Loads the sample PDF and renders page 1 at 96 and at 192 dpi. It then checks that doubling the
 * dpi doubles the image size. It also checks that doubling the dpi doubles where the dark pixels
 * sit.
 */
using System;
using System.Drawing;
using System.IO;
using Xunit;

namespace Obretec.PDFOne.Extensions.MVC.Tests
{
    public class PageTests
    {
        /// <summary>
        /// Climbs five directories from the test binaries' folder to the example app's App_Data, so
        /// it depends on the build output depth.
        /// </summary>
        private static readonly string SamplePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../example/App_Data/sample.pdf");

        /// <summary>
        /// Returns the smallest rectangle holding every pixel whose red channel is below 128. The
        /// edges start inverted (left at the width, right at 0), so the first dark pixel sets all
        /// four. An image with no dark pixel gives an inverted rectangle.
        /// </summary>
        private static Rectangle InkBounds(MemoryStream png)
        {
            using (Bitmap bmp = new Bitmap(png))
            {
                int left = bmp.Width, top = bmp.Height, right = 0, bottom = 0;
                for (int y = 0; y < bmp.Height; y++)
                {
                    for (int x = 0; x < bmp.Width; x++)
                    {
                        if (bmp.GetPixel(x, y).R < 128)
                        {
                            left = Math.Min(left, x); right = Math.Max(right, x);
                            top = Math.Min(top, y); bottom = Math.Max(bottom, y);
                        }
                    }
                }
                return Rectangle.FromLTRB(left, top, right, bottom);
            }
        }

        [Fact]
        public void APageImageIsRenderedAndSizedAtTheDpiAskedFor()
        {
            PDFDocument doc = new PDFDocument();
            using (FileStream file = File.OpenRead(SamplePath))
            {
                doc.Load(file);
            }
            IPDFPage page = new PDFViewerPage();
            MemoryStream at96 = page.GetPageStream(1, 96, doc);
            MemoryStream at192 = page.GetPageStream(1, 192, doc);
            using (Bitmap bmp96 = new Bitmap(at96))
            using (Bitmap bmp192 = new Bitmap(at192))
            {
                // Allows twice the 96 dpi size or one pixel more, so a size rounded from a
                // fractional value still passes.
                Assert.InRange(bmp192.Width, bmp96.Width * 2, bmp96.Width * 2 + 1);
                Assert.InRange(bmp192.Height, bmp96.Height * 2, bmp96.Height * 2 + 1);
            }
            Rectangle ink96 = InkBounds(at96), ink192 = InkBounds(at192);
            // Ink edges must land at twice their 96 dpi place within 4 pixels, so text scales with
            // the page rather than keeping fixed pixel offsets. For example, a left edge at 50
            // must fall between 96 and 104.
            Assert.InRange(ink192.Left, ink96.Left * 2 - 4, ink96.Left * 2 + 4);
            Assert.InRange(ink192.Bottom, ink96.Bottom * 2 - 4, ink96.Bottom * 2 + 4);
        }
    }
}
