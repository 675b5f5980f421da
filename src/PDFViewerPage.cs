/*
 * Renders one PDF page to a PNG image at a requested dpi and returns it in a memory stream that
 * the caller owns.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Obretec.PDFOne.Extensions.MVC
{
    internal class PDFViewerPage:IPDFPage
    {
        public System.IO.MemoryStream GetPageStream(int pagenumber, float dpi, PDFDocument doc)
        {
            Bitmap imgout = null;
            // doc must be castable to CstPDFDoc here and to ExPlusPDFDoc below, or an
            // InvalidCastException is thrown.
            float Height = ((CstPDFPage)((CstPDFDoc)doc).GetPage(pagenumber)).GetHeight(PDFMeasurementUnit.Pixel);
            float Width = ((CstPDFPage)((CstPDFDoc)doc).GetPage(pagenumber)).GetWidth(PDFMeasurementUnit.Pixel);
            if (Height != 0)
            {
                // The page size is treated as 72 units per inch and scaled to dpi; for example, a
                // page 612 wide at 96 dpi gives 612 / 72 * 96 = 816 pixels.
                Height = ((Height / 72) * dpi);
            }
            if (Width != 0)
            {
                Width = ((Width / 72) * dpi);
            }
            Bitmap img = new Bitmap((int)Width, (int)Height);
            Graphics Surface;
            Surface = Graphics.FromImage(img);
            Surface.PageUnit = GraphicsUnit.Point;
            // The white fill gives the PNG an opaque background before the document draws over it.
            Surface.Clear(Color.White);
            ((ExPlusPDFDoc)doc).RenderOnGraphics(Surface, pagenumber, dpi);
            Surface.Dispose();
            imgout = img;
            MemoryStream mStream = new MemoryStream();
            imgout.Save(mStream, ImageFormat.Png);
            imgout.Dispose();
            return mStream;
        }
    }
}
