/*
 * Contract for building HTML strings for a viewer page and a printer page.
 */
namespace Obretec.PDFOne.Extensions.MVC
{
    interface IHtmlDomBuilder
    {
        string BuildViewerPage(int pagenumber, bool IsInserInDB);
        string BuildPrinterPage(int pagenumber);
    }
}
