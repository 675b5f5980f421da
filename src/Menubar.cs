/*
 * Builds the viewer's toolbar as an HTML string. The constructor blanks every button's default
 * image and then sizes all buttons from the largest configured image. It writes ButtonHeight and
 * ButtonWidth back into the shared settings, where each button's GerHtmlString later reads them.
 * GetUIString then emits an absolutely positioned div, at the top or bottom, holding a table of
 * the visible buttons in a fixed order around the current-page box and the page-count label. Build
 * a Menubar before rendering buttons so those sizes are current.
 */
using System;
using System.Linq;
using System.Text;
using Obretec.PDFOne.Extensions.MVC;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Mvc;

namespace Obretec.PDFOne.Extensions.MVC
{
    class Menubar : IUIBuilder
    {
        private PDFViewerSettings pdfviewersetting;

        /// <summary>
        /// The constructor changes the settings it is given. With the default images blanked,
        /// imageURL resolves only to a button's own ImageURL, so a button without one renders as a
        /// sized div.
        /// </summary>
        public Menubar(PDFViewerSettings pdfviewersetting)
        {
            this.pdfviewersetting = pdfviewersetting;
     
            //get button default image here
            pdfviewersetting.ToolBar.SavePage.DefaultImageURL = "";
            pdfviewersetting.ToolBar.PrintPage.DefaultImageURL = "";
            pdfviewersetting.ToolBar.FirstPage.DefaultImageURL = "";
            pdfviewersetting.ToolBar.PrevPage.DefaultImageURL = "";
            pdfviewersetting.ToolBar.NextPage.DefaultImageURL = "";
            pdfviewersetting.ToolBar.LastPage.DefaultImageURL = "";
            pdfviewersetting.ToolBar.ZoomInPage.DefaultImageURL = "";
            pdfviewersetting.ToolBar.ZoomOutPage.DefaultImageURL = "";

            CalculateButtonSize();
        }
        /// <summary>
        /// The size is measured from the images each time, not from the stored values, so building
        /// several Menubars over the same settings does not keep adding padding. Example: one
        /// button has a 64x30 image and the rest have none. The height is max(30,40)=40 and the
        /// width is 64, stored as 46 and 72.
        /// </summary>
        private void CalculateButtonSize()
        {
            Util util = new Util();
            // The largest button image sets the size; a button without an image counts as 40.
            int ButtonHeightH = util.getAverageButtonHeight(pdfviewersetting.ToolBar);
            int ButtonWidthW = util.getAverageButtonWidth(pdfviewersetting.ToolBar);
            if (ButtonHeightH != 0)
            {
                pdfviewersetting.ToolBar.ButtonHeight = ButtonHeightH;
            }
            else
            {
                pdfviewersetting.ToolBar.ButtonHeight = 40;
            }

            if (ButtonWidthW != 0)
            {
                pdfviewersetting.ToolBar.ButtonWidth = ButtonWidthW;
            }
            else
            {
                pdfviewersetting.ToolBar.ButtonWidth = 40;
            }
            // The padding is added to the measured size, so buttons without images end up 46 px
            // high and 48 px wide.
            pdfviewersetting.ToolBar.ButtonHeight = pdfviewersetting.ToolBar.ButtonHeight + 6;
            pdfviewersetting.ToolBar.ButtonWidth = pdfviewersetting.ToolBar.ButtonWidth + 8;
        }

        #region IUIBuilder Members

        /// <summary>
        /// Implements IUIBuilder. PDFBaseExtension.Render appends this markup right after opening
        /// the viewer's outer div.
        /// </summary>
        public string GetUIString()
        {
            return GetMenuBarHtmlString();
        }
        
        /// <summary>
        /// Reads the ToolBar values at call time, so the button sizes set in the constructor are
        /// the ones each button's markup uses.
        /// </summary>
        private string GetMenuBarHtmlString()
        {
            StringBuilder stringMenu = new StringBuilder();

            // Top places the bar 4px from the top edge; any other Position value anchors it 20px
            // from the bottom.
            string topValue = "4px";
            string bottomValue = "20px";

            if (pdfviewersetting.ToolBar.Position == Position.Top)
            {
                // display comes from VisibilityOptions.visibility, which is none for AlwaysOff.
                // The opacity here is always the shown-state value; Render writes both opacities
                // into hidden inputs separately.
                stringMenu.Append("<div id='menuBar'  style='display:" + pdfviewersetting.ToolBar.VisibilityOptions.visibility + ";width:98%;position:absolute;top:" + topValue + ";left:0px;text-align:center;z-index:1;opacity:" + pdfviewersetting.ToolBar.VisibilityOptions.ShownStateOpacity + ";'>");
            }
            else
            {
                stringMenu.Append("<div id='menuBar'  style='display:" + pdfviewersetting.ToolBar.VisibilityOptions.visibility + ";width:98%;position:absolute;bottom:" + bottomValue + ";left:0px;text-align:center;z-index:1;opacity:" + pdfviewersetting.ToolBar.VisibilityOptions.ShownStateOpacity + ";'>");
            }
            stringMenu.Append("<center>");
            stringMenu.Append("<table style='min-height:45px;border:0px;border-width:0px;'>");
            stringMenu.Append("<tbody><tr>");
            stringMenu.Append("<td align='center' valign='top' style='border: 0px'>");


            if ((pdfviewersetting.ToolBar.BackgroundColor.IsEmpty))
            {
                // Theme is appended directly to the class name, so each theme supplies its own
                // git-xdoc-viewer-toolbar rule with that suffix.
                stringMenu.Append("<table id='menu' class='git-xdoc-viewer-toolbar" + pdfviewersetting.Theme + "'  width='100%' style='border-top-left-radius: 6px; border-top-right-radius: 6px; border-bottom-right-radius: 6px; border-bottom-left-radius: 6px;cursor: pointer; text-align: center;'>");
            }
            else
            {
                // ToolBar.BackgroundColor turns an unset color into LightSlateGray on read.
                // ColorToHexString returns digits without '#', so the '#' is added in front here.
                String colorstr = "background-color:#" + ColorConverter.ColorToHexString(pdfviewersetting.ToolBar.BackgroundColor);
                stringMenu.Append("<table id='menu' class='git-xdoc-viewer-toolbar" + pdfviewersetting.Theme + "'  width='100%' style='border-top-left-radius: 6px; border-top-right-radius: 6px; border-bottom-right-radius: 6px; border-bottom-left-radius: 6px;cursor: pointer; text-align: center;" + colorstr + ";'>");
            }
            stringMenu.Append("<tbody>");
            stringMenu.Append("<tr style='margin:50px;border:0px;'>");

            /*Save*/
            if (pdfviewersetting.ToolBar.SavePage.Visible)
            {
                // A hidden button gets no cell at all, so the bar closes up instead of leaving a
                // gap. The order is Save, Print, First, Prev, page box, count, Next, Last, Zoom
                // In, Zoom Out.
                stringMenu.Append("<td class='menuItems' style='border: 0px'>");
                stringMenu.Append(pdfviewersetting.ToolBar.SavePage.GerHtmlString(pdfviewersetting));
                stringMenu.Append("</td>");
            }
            /*Print*/
            if (pdfviewersetting.ToolBar.PrintPage.Visible)
            {
                stringMenu.Append("<td class='menuItems' style='border: 0px'>");
                stringMenu.Append(pdfviewersetting.ToolBar.PrintPage.GerHtmlString(pdfviewersetting));
                stringMenu.Append("</td>");
            }

            /*First*/
            if (pdfviewersetting.ToolBar.FirstPage.Visible)
            {
                stringMenu.Append("<td class='menuItems' style='border: 0px'>");
                stringMenu.Append(pdfviewersetting.ToolBar.FirstPage.GerHtmlString(pdfviewersetting));
                stringMenu.Append("</td>");
            }
            /*Pre*/
            if (pdfviewersetting.ToolBar.PrevPage.Visible)
            {
                stringMenu.Append("<td class='menuItems' style='border: 0px'>");
                stringMenu.Append(pdfviewersetting.ToolBar.PrevPage.GerHtmlString(pdfviewersetting));
                stringMenu.Append("</td>");
            }

            // The page box always gets its own cell, whatever the buttons' visibility; its own
            // Visible setting is applied through the display style instead.
            stringMenu.Append("<td class='menuItems' style='border: 0px;'>");

            // Starts at page 1 when a document is loaded and at 0 otherwise, matching a page count
            // of zero. A hidden box stays in the markup with display:none.
            CurrentPageEdit pageEdit = pdfviewersetting.ToolBar.PageNumber.CurrentPageEdit;
            // ColorTranslator.ToHtml yields a color name for named colors and #RRGGBB otherwise,
            // and either form is valid in the CSS.
            string pageEditStyle = "text-align:center;background-color:" + System.Drawing.ColorTranslator.ToHtml(pageEdit.BackgroundColor) + ";color:" + System.Drawing.ColorTranslator.ToHtml(pageEdit.FontColor) + ";width:40px;display:" + Util.Convert(pageEdit.Visible) + ";";
            if (pdfviewersetting.IsDocumentLoaded)
            {
                // The handlers gotoPage and CheckForEnter must exist in the page's client script.
                // The box keeps the id currentpage in both branches; only the starting value
                // differs.
                stringMenu.Append("<input style='" + pageEditStyle + "' class='PageNumber' title='" + pageEdit.Tooltip + "' onblur='gotoPage();' onkeydown='return CheckForEnter(event);' type='text' value='1' id='currentpage'>");
            }
            else
            {
                stringMenu.Append("<input style='" + pageEditStyle + "' class='PageNumber' title='" + pageEdit.Tooltip + "' onblur='gotoPage();' onkeydown='return CheckForEnter(event);' type='text' value='0' id='currentpage'>");
            }
            stringMenu.Append("</td>");
            stringMenu.Append("<td style='border: 0px'>");
            // Client script updates the total through the xdocpagecount span, so that id must
            // stay; it takes the place of %d in the label's Format.
            PageCountLabel countLabel = pdfviewersetting.ToolBar.PageNumber.PageCountLabel;
            // Example: with the default Format " / %d " and PageCount 12, this yields " / <span
            // id='xdocpagecount'>12</span> ". A Format without %d shows no total and drops that
            // span.
            stringMenu.Append("<span style='color:" + System.Drawing.ColorTranslator.ToHtml(countLabel.FontColor) + ";display:" + Util.Convert(countLabel.Visible) + ";'>" + countLabel.Format.Replace("%d", "<span id='xdocpagecount'>" + pdfviewersetting.PageCount + "</span>") + "</span>");
            stringMenu.Append("</td>");


            /*Next*/
            if (pdfviewersetting.ToolBar.NextPage.Visible)
            {
                stringMenu.Append("<td class='menuItems' style='border: 0px'>");
                stringMenu.Append(pdfviewersetting.ToolBar.NextPage.GerHtmlString(pdfviewersetting));
                stringMenu.Append("</td>");
            }
            /*Last*/
            if (pdfviewersetting.ToolBar.LastPage.Visible)
            {
                stringMenu.Append("<td class='menuItems' style='border: 0px'>");
                stringMenu.Append(pdfviewersetting.ToolBar.LastPage.GerHtmlString(pdfviewersetting));
                stringMenu.Append("</td>");
            }
            /*Zoom In*/
            if (pdfviewersetting.ToolBar.ZoomInPage.Visible)
            {
                // The zoom buttons come last. Like the others, they take their size from the
                // shared ButtonHeight and ButtonWidth.
                stringMenu.Append("<td class='menuItems' style='border: 0px'>");
                stringMenu.Append(pdfviewersetting.ToolBar.ZoomInPage.GerHtmlString(pdfviewersetting));
                stringMenu.Append("</td>");
            }
            /*Zoom Out*/
            if (pdfviewersetting.ToolBar.ZoomOutPage.Visible)
            {
                stringMenu.Append("<td class='menuItems' style='border: 0px'>");
                stringMenu.Append(pdfviewersetting.ToolBar.ZoomOutPage.GerHtmlString(pdfviewersetting));
                stringMenu.Append("</td>");
            }

            // Closes, innermost first, the button table and its body, then the outer cell, row,
            // body and layout table.
            stringMenu.Append("</tr></tbody></table></td></tr></tbody></table>");
            stringMenu.Append("</center></div>");

            return stringMenu.ToString();
        }
        #endregion
    }
}
