/*
 * Adds an Obretec() helper to MVC views that returns a new ExtensionsFactory bound to the view's
 * ViewContext on each call.
 */
using System.Web.Mvc;

namespace Obretec.PDFOne.Extensions.MVC
{
    public static class HtmlHelperExtension
    {
        public static ExtensionsFactory Obretec(this HtmlHelper htmlHelper)
        {

            ExtensionsFactory factory = new ExtensionsFactory(htmlHelper.ViewContext);
            return factory;

        }
    }
}
