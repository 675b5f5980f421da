/*
 * Carries a page count, inner HTML and a status, all held as strings.
 */
namespace Obretec.PDFOne.Extensions.MVC
{
    class JsonData
    {
        public string PageCount { get; set; }
        public string InnerHtml { get; set; }
        public string Status { get; set; }
    }
}
