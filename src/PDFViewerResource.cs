/*
 * Resolves the embedded images, scripts and stylesheets used by the viewer to web resource URLs
 * and keeps them as static strings. Each URL comes from asking a throwaway Page for the web
 * resource URL of a manifest resource name in the assembly that declares temp. The page handler
 * transfers toolbar image requests to the image URLs and builds its print markup from the print
 * stylesheet and the iframe print script.
 */
using System.Web;
using System.Web.UI;

namespace Obretec.PDFOne.Extensions.MVC
{
    internal class PDFViewerResource
    {
        /// <summary>
        /// Field initializers run in textual order when the class is first initialized, so these
        /// values stay fixed for the life of the application domain.
        /// </summary>
        public static string first = new Page().ClientScript.GetWebResourceUrl(typeof(temp), "Obretec.PDFOne.Extensions.MVC.Images.first.png");
        public static string last = new Page().ClientScript.GetWebResourceUrl(typeof(temp), "Obretec.PDFOne.Extensions.MVC.Images.last.png");
        public static string next = new Page().ClientScript.GetWebResourceUrl(typeof(temp), "Obretec.PDFOne.Extensions.MVC.Images.next.png");
        public static string prev = new Page().ClientScript.GetWebResourceUrl(typeof(temp), "Obretec.PDFOne.Extensions.MVC.Images.prev.png");
        public static string print = new Page().ClientScript.GetWebResourceUrl(typeof(temp), "Obretec.PDFOne.Extensions.MVC.Images.print.png");
        public static string save = new Page().ClientScript.GetWebResourceUrl(typeof(temp), "Obretec.PDFOne.Extensions.MVC.Images.Save.png");
        
        public static string zoomin = new Page().ClientScript.GetWebResourceUrl(typeof(temp), "Obretec.PDFOne.Extensions.MVC.Images.zoomin.png");
        public static string zoomout = new Page().ClientScript.GetWebResourceUrl(typeof(temp), "Obretec.PDFOne.Extensions.MVC.Images.zoomout.png");
        public static string loadImage = new Page().ClientScript.GetWebResourceUrl(typeof(temp), "Obretec.PDFOne.Extensions.MVC.Images.Load.gif");
        public static string progressURL = new Page().ClientScript.GetWebResourceUrl(typeof(temp), "Obretec.PDFOne.Extensions.MVC.Images.progress.gif");
        /// <summary>
        /// Each name follows the namespace, folder and file name pattern of an embedded resource,
        /// so it must match exactly how that file is embedded.
        /// </summary>
        public static string MainJSFile = new Page().ClientScript.GetWebResourceUrl(typeof(temp), "Obretec.PDFOne.Extensions.MVC.Script.ExtensionsScript.js");
        public static string JQFile = new Page().ClientScript.GetWebResourceUrl(typeof(temp), "Obretec.PDFOne.Extensions.MVC.Script.jquery.min.js");
        public static string JQSmoothScrollFile = new Page().ClientScript.GetWebResourceUrl(typeof(temp), "Obretec.PDFOne.Extensions.MVC.Script.jquery.smooth-scroll.min.js");
        public static string JQIFramePrintFile = new Page().ClientScript.GetWebResourceUrl(typeof(temp), "Obretec.PDFOne.Extensions.MVC.Script.IframePrint.js");
        public static string CssFile = new Page().ClientScript.GetWebResourceUrl(typeof(temp), "Obretec.PDFOne.Extensions.MVC.Stylesheet.Stylesheet.css");
        public static string ControlCss = new Page().ClientScript.GetWebResourceUrl(typeof(temp), "Obretec.PDFOne.Extensions.MVC.Stylesheet.Control.css");
        public static string CssPrintFile = new Page().ClientScript.GetWebResourceUrl(typeof(temp), "Obretec.PDFOne.Extensions.MVC.Stylesheet.Print.css");
    }
}
