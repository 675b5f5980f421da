/*
 * Gives views an object that carries the current ViewContext, creates PDFViewerExtension instances
 * from settings, and writes the viewer's script and stylesheet tags into the view's output writer.
 * Both PDFViewer overloads and both render methods use the ViewContext captured at construction.
 * After the parameterless constructor, that context is null.
 */
using System.Web;

using System.Web.Mvc;
using System.Web.UI;
using Obretec.PDFOne;
namespace Obretec.PDFOne.Extensions.MVC
{
    public class ExtensionsFactory
    {
        private ViewContext viewContext;

        public ExtensionsFactory()
        { }

        public ExtensionsFactory(ViewContext context)
        {
            viewContext = context;
        }

        public PDFViewerExtension PDFViewer(PDFViewerSettings setting)
        {
            PDFViewerExtension pdfViewerExtension = new PDFViewerExtension(setting, viewContext);
            return pdfViewerExtension;
        }
        /// <summary>
        /// Same as the overload above, but with a new default PDFViewerSettings.
        /// </summary>
        public PDFViewerExtension PDFViewer()
        {
            PDFViewerSettings objdocsettings = new PDFViewerSettings();
            PDFViewerExtension pdfViewerExtension = new PDFViewerExtension(objdocsettings, viewContext);

            return pdfViewerExtension;
        }

        /// <summary>
        /// Writes three script tags to viewContext.Writer. The browser runs script tags in document
        /// order, so the jQuery file comes before the smooth-scroll and main scripts. A new
        /// TagBuilder is made for each tag so that attributes from the previous tag are not merged
        /// into it.
        /// </summary>
        public void RenderScripts()
        {

            HtmlTextWriter writer = new HtmlTextWriter(viewContext.Writer);


            TagBuilder builder = new TagBuilder("script");
            builder.MergeAttribute("type", "text/javascript");
            builder.MergeAttribute("language", "javascript");
            builder.MergeAttribute("src", PDFViewerResource.JQFile);
            writer.Write(builder.ToString());

            builder = new TagBuilder("script");
            builder.MergeAttribute("type", "text/javascript");
            builder.MergeAttribute("language", "javascript");
            builder.MergeAttribute("src", PDFViewerResource.JQSmoothScrollFile);
            writer.Write(builder.ToString());

            builder = new TagBuilder("script");
            builder.MergeAttribute("type", "text/javascript");
            builder.MergeAttribute("language", "javascript");
            builder.MergeAttribute("src", PDFViewerResource.MainJSFile);
            writer.Write(builder.ToString());


        }

        /// <summary>
        /// Emits two stylesheet links, the viewer CSS and then the control CSS. Because the second
        /// comes later, its rules win over the first where selectors have equal specificity.
        /// </summary>
        public void RenderStyleSheets()
        {

            HtmlTextWriter writer = new HtmlTextWriter(viewContext.Writer);

            TagBuilder builder = new TagBuilder("link");
            builder.MergeAttribute("rel", "stylesheet");
            builder.MergeAttribute("type", "text/css");
            builder.MergeAttribute("href", PDFViewerResource.CssFile);

            writer.Write(builder.ToString());

            builder = new TagBuilder("link");
            builder.MergeAttribute("rel", "stylesheet");
            builder.MergeAttribute("type", "text/css");
            builder.MergeAttribute("href", PDFViewerResource.ControlCss);

            writer.Write(builder.ToString());

        }
    }
}
