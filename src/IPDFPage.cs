/*
 * Contract for rendering one document page at a given dpi into a memory stream.
 */
using System.IO;

namespace Obretec.PDFOne.Extensions.MVC
{
    interface IPDFPage
    {
        MemoryStream GetPageStream(int pagenumber, float dpi, PDFDocument doc);
    }
}
