/*
 * Produces fixed-size loading markup: a 500 by 500 box showing the loading image from
 * PDFViewerResource, followed by a hidden page image whose source is the XDocument? path. It takes
 * no settings, so its output is the same on every call.
 */
using System.Linq;
using System.Text;

namespace Obretec.PDFOne.Extensions.MVC
{
    class ViewerCanvas : IUIBuilder
    {
        #region IUIBuilder Members

        public ViewerCanvas()
        {
        }

        public string GetUIString()
        {
            StringBuilder stringbuilder = new StringBuilder();
            stringbuilder.Append("<div style='height:500px;width:500px;'>");
            stringbuilder.Append("<center>");
            stringbuilder.Append("<div class='loading' style='display: block;'>");
            stringbuilder.Append("<table style='width:500px;height:500px;'>");
            stringbuilder.Append("<tbody>");
            stringbuilder.Append("<tr style='background-color:#bcc7d8;'>");
            stringbuilder.Append("<td align='center' valign='middle'>");
            stringbuilder.Append("<img src='" + PDFViewerResource.loadImage + "'>");
            stringbuilder.Append("<br>");
            stringbuilder.Append("</td>");
            stringbuilder.Append("</tr>");
            stringbuilder.Append("</tbody>");
            stringbuilder.Append("</table>");
            stringbuilder.Append("</div>");
            stringbuilder.Append("</center>");
            stringbuilder.Append("<center>");
            // Returning false from oncontextmenu suppresses the browser's context menu on the page
            // image. The image stays hidden until its display is changed.
            stringbuilder.Append("<img class='page' oncontextmenu='return false;'");
            stringbuilder.Append("src='XDocument?' style='display:none;'>");            
            // A small fixed-size spacer paragraph with the noprint class.
            stringbuilder.Append("<p style='padding:0px;margin:0px;width:10px;height:8px;' class='noprint'>");
            stringbuilder.Append("</p>");
            stringbuilder.Append("</center>");
            stringbuilder.Append("</div>");

            return stringbuilder.ToString();
        }
        #endregion


    }
}
