/*
 * Activates a license by constructing a PDFDocument with the given key; the instance is not kept.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web;
using System.Web.Caching;
using System.Data.SqlClient;
using Obretec.PDFOne;
namespace Obretec.PDFOne.Extensions.MVC
{
    public class PDFViewer
    {
        public static void ActivateLicense(string licensekey)
        {
            PDFDocument document = new PDFDocument(licensekey);
        }
    }
}
