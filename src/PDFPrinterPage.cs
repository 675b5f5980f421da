/*
 * Implements IPDFPage with a GetPageStream that returns null for every page, DPI and document.
 */
using System.IO;

namespace Obretec.PDFOne.Extensions.MVC
{
    class PDFPrinterPage : IPDFPage
    {

        public MemoryStream GetPageStream(int pagenumber, float dpi, PDFDocument doc)
        {
            return null;
        }
    }
}
