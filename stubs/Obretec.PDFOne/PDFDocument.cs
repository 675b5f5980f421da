// Stand-in for the PDF library (namespace Obretec.PDFOne), which can't be had here. Only the
// members that src/ calls: the file is parsed by PdfPig, which gives the page count and the page
// sizes; rendering draws the page's letters alone, in black, with no pictures or vector art.
// It accepts no licence key.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using UglyToad.PdfPig;
using UglyToad.PdfPig.Content;

namespace Obretec.PDFOne
{
    public enum PDFMeasurementUnit
    {
        Pixel
    }

    public class CstPDFPage
    {
        private readonly Page page;

        internal CstPDFPage(Page page)
        {
            this.page = page;
        }

        // A Pixel is 1/72 inch, so a size is the page's size in points.
        public float GetHeight(PDFMeasurementUnit unit)
        {
            return (float)page.Height;
        }

        public float GetWidth(PDFMeasurementUnit unit)
        {
            return (float)page.Width;
        }
    }

    public class CstPDFDoc
    {
        internal PdfDocument pdf;

        public int GetPageCount()
        {
            return pdf == null ? 0 : pdf.NumberOfPages;
        }

        /// <summary>
        /// pageNumber is 1-based.
        /// </summary>
        public CstPDFPage GetPage(int pageNumber)
        {
            lock (pdf)
            {
                return new CstPDFPage(pdf.GetPage(pageNumber));
            }
        }
    }

    public class ExPlusPDFDoc : CstPDFDoc
    {
        /// <summary>
        /// Draws the page at dpi device pixels an inch, with its top left at the origin. The
        /// surface's own PageUnit is set aside meanwhile, as Mono's GDI+ draws text in pixels
        /// whatever it is.
        /// </summary>
        public void RenderOnGraphics(Graphics graphics, int pageNumber, float dpi = 72)
        {
            lock (pdf)
            {
                GraphicsState state = graphics.Save();
                graphics.PageUnit = GraphicsUnit.Pixel;
                graphics.ScaleTransform(dpi / 72, dpi / 72);
                Page page = pdf.GetPage(pageNumber);
                FontFamily family = FontFamily.GenericSansSerif;
                float ascent = (float)family.GetCellAscent(FontStyle.Regular) / family.GetEmHeight(FontStyle.Regular);
                foreach (Letter letter in page.Letters)
                {
                    if (letter.PointSize <= 0 || string.IsNullOrWhiteSpace(letter.Value))
                    {
                        continue;
                    }
                    float size = (float)letter.PointSize;
                    float top = (float)(page.Height - letter.StartBaseLine.Y) - ascent * size;
                    using (Font font = new Font(family, size, GraphicsUnit.World))
                    {
                        graphics.DrawString(letter.Value, font, Brushes.Black, (float)letter.StartBaseLine.X, top, StringFormat.GenericTypographic);
                    }
                }
                graphics.Restore(state);
            }
        }
    }

    public class PDFDocument : ExPlusPDFDoc
    {
        /// <summary>
        /// An empty document.
        /// </summary>
        public PDFDocument()
        {
        }

        /// <summary>
        /// The stand-in accepts no key: every key is refused.
        /// </summary>
        public PDFDocument(string licenceKey)
        {
            throw new InvalidOperationException("The licence key is refused.");
        }

        public void Load(Stream stream)
        {
            using (MemoryStream bytes = new MemoryStream())
            {
                stream.CopyTo(bytes);
                pdf = PdfDocument.Open(bytes.ToArray());
            }
        }
    }
}
