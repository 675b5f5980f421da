/*
 * Writes the viewer's three script tags and one stylesheet link through HttpContext.Response
 * instead of through the view's writer.
 */
using System.Web.Mvc;

namespace Obretec.PDFOne.Extensions.MVC
{
    class ResourceFactory
    {
        private ViewContext viewContext;

        public ResourceFactory()
        { }

        public ResourceFactory(ViewContext context)
        {
            viewContext = context;
        }
        /// <summary>
        /// Response.Write bypasses viewContext.Writer, so where these tags land relative to the
        /// view's output depends on when the view writer is flushed. The jQuery file is still
        /// written first.
        /// </summary>
        public void RenderScripts()
        {
            TagBuilder builder = new TagBuilder("script");
            builder.MergeAttribute("type", "text/javascript");
            builder.MergeAttribute("language", "javascript");
            builder.MergeAttribute("src", PDFViewerResource.JQFile);
            viewContext.HttpContext.Response.Write(builder.ToString());

            builder = new TagBuilder("script");
            builder.MergeAttribute("type", "text/javascript");
            builder.MergeAttribute("language", "javascript");
            builder.MergeAttribute("src", PDFViewerResource.JQSmoothScrollFile);
            viewContext.HttpContext.Response.Write(builder.ToString());

            builder = new TagBuilder("script");
            builder.MergeAttribute("type", "text/javascript");
            builder.MergeAttribute("language", "javascript");
            builder.MergeAttribute("src", PDFViewerResource.MainJSFile);
            viewContext.HttpContext.Response.Write(builder.ToString());

        }

        /// <summary>
        /// Only CssFile is linked; the control stylesheet that ExtensionsFactory.RenderStyleSheets
        /// also writes is not included here.
        /// </summary>
        public void RenderStyleSheets()
        {

            TagBuilder builder = new TagBuilder("link");

            builder.MergeAttribute("rel", "stylesheet");
            builder.MergeAttribute("type", "text/css");
            builder.MergeAttribute("href", PDFViewerResource.CssFile);

            viewContext.HttpContext.Response.Write(builder.ToString());

        }
    }
}
