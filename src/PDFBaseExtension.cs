/*
 * Writes the whole viewer into the MVC view's output. It emits a script defining a function that
 * creates the client viewer object, hidden inputs carrying the toolbar opacities, a bordered outer
 * div, the toolbar from Menubar and a scrollable canvas. When a subclass has set document, the
 * canvas also gets the page markup from PageManager and hidden fields with the page count and
 * identifiers, and the document is put in the ASP.NET cache under UniqueID. Render dereferences
 * both constructor arguments, so use the constructor that takes settings and a ViewContext.
 */
using System.Text;
using System.Web.Mvc;
using System.Web.UI;
using System.IO;
using System.Web;
using System;
using System.Web.UI.WebControls;
using System.Web.Caching;

namespace Obretec.PDFOne.Extensions.MVC
{
    public abstract class PDFBaseExtension
    {
        /// <summary>
        /// Both fields are shared with subclasses. PDFViewerExtension writes cache entries keyed by
        /// UniqueID, which is stored in these settings.
        /// </summary>
        internal ViewContext objviewContext;
        internal PDFViewerSettings pdfviewersetting;
       
        /// <summary>
        /// Backed by the settings object, so the document's cache key and the input-bytes key
        /// (UniqueID + "inputfile") stay tied to the same settings instance.
        /// </summary>
        protected string UniqueID
        {
            get { return pdfviewersetting.MyUniqueID; }
            set { pdfviewersetting.MyUniqueID = value; }
        }
        /// <summary>
        /// Null until a subclass loads a document. Render emits pages and caches the document only
        /// when it is set.
        /// </summary>
        protected PDFDocument document { get; set; }

        public PDFBaseExtension() { }
        public PDFBaseExtension(PDFViewerSettings settings, ViewContext viewContext)
         {
            objviewContext = viewContext;
            pdfviewersetting = settings;
        }

        public void Render()
        {
            HtmlTextWriter html = new HtmlTextWriter(objviewContext.Writer);

            StringBuilder returnstring = new StringBuilder();

            returnstring.AppendLine("<script type=\"text/javascript\" language=\"javascript\">");
            // The client viewer becomes window[ClientObjectName] only when TestFf is called; this
            // markup only defines the function.
            returnstring.AppendLine("function TestFf(){ window['" + pdfviewersetting.ClientObjectName + "']=new MvcPDFViewer();");
            returnstring.AppendLine("}</script>");

            // AlwaysOff writes the hidden opacity into both inputs and AlwaysOn writes the shown
            // opacity into both, so only Auto gives the client two different values. Any other
            // enum value writes neither input.
            switch (pdfviewersetting.ToolBar.VisibilityOptions.Visibility)
            {
                case Visibility.AlwaysOff:
                    returnstring.AppendLine("<input type='hidden' id='hdnstateopacity' name='Field' value='" + pdfviewersetting.ToolBar.VisibilityOptions.HiddenStateOpacity + "'>");
                    returnstring.AppendLine("<input type='hidden' id='shownstateopacity' name='Field' value='" + pdfviewersetting.ToolBar.VisibilityOptions.HiddenStateOpacity + "'>");
                    break;
                case Visibility.AlwaysOn:
                    returnstring.AppendLine("<input type='hidden' id='hdnstateopacity' name='Field' value='" + pdfviewersetting.ToolBar.VisibilityOptions.ShownStateOpacity + "'>");
                    returnstring.AppendLine("<input type='hidden' id='shownstateopacity' name='Field' value='" + pdfviewersetting.ToolBar.VisibilityOptions.ShownStateOpacity + "'>");
                    break;
                case Visibility.Auto:
                    returnstring.AppendLine("<input type='hidden' id='hdnstateopacity' name='Field' value='" + pdfviewersetting.ToolBar.VisibilityOptions.HiddenStateOpacity + "'>");
                    returnstring.AppendLine("<input type='hidden' id='shownstateopacity' name='Field' value='" + pdfviewersetting.ToolBar.VisibilityOptions.ShownStateOpacity + "'>");
                    break;
            }
            
            string heightstr = "";
            string widthstr = "";

            // An empty Unit leaves its property out; otherwise Unit's text form, such as 500px, is
            // used. The same two strings are reused on the canvas div.
            if (!(pdfviewersetting.Width.IsEmpty))
            {
                widthstr = "width:" + pdfviewersetting.Width + ";";
            }

            if (!(pdfviewersetting.Height.IsEmpty))
            {
                heightstr = "height:" + pdfviewersetting.Height + ";";
            }
            // BorderStyle's enum name is lower-cased to form the CSS keyword, so Solid becomes
            // solid.
            returnstring.Append("<div class='gt-xdoc-viewer" + pdfviewersetting.Theme + "' style='border-style:" + pdfviewersetting.BorderStyle.ToString().ToLower()
                + ";border-color:#" + ColorConverter.ColorToHexString(pdfviewersetting.BorderColor) + ";border-width:" + pdfviewersetting.BorderWidth + ";"
                + heightstr + widthstr +
                                ";position:relative;;min-width:600px;min-height:300px;'>");
            
            // Constructing the Menubar also recomputes the toolbar button sizes in the settings.
            // It runs before the document branch below, so the page count it shows is whatever
            // PageCount already held, as set by PDFViewerExtension when loading.
            IUIBuilder menuBar = new Menubar(pdfviewersetting);
            returnstring.Append(menuBar.GetUIString());
            
            returnstring.Append("<center>");
            
            // Null for an unlisted ScrollBars value, which concatenates as an empty string.
            string scrstyle = GetScrollBarStyle();           

            if (pdfviewersetting.BackgroundColor.IsEmpty)
            { 
                returnstring.Append("<div class='gt-page-render-canvas" + pdfviewersetting.Theme + "' style='" + heightstr + widthstr + ";margin:0px;position:relative;" + scrstyle + ";min-width:600px;min-height:300px;max-height: 1100px;'>");
            }
            else
            {
                returnstring.Append("<div class='gt-page-render-canvas" + pdfviewersetting.Theme + "' style='" + heightstr + widthstr + ";margin:0px;position:relative;" + scrstyle + ";min-width:600px;min-height:300px;max-height: 1100px;background-color:#" + ColorConverter.ColorToHexString(pdfviewersetting.BackgroundColor)+ "'>");
            }
            
            if (document != null)
            {
                // Overwrites PageCount with the document's own count, which goes into the hidden
                // pagecount input.
                pdfviewersetting.PageCount = document.GetPageCount();
              
                PageManager pageManger = new PageManager(pdfviewersetting);
                string viewerPage = pageManger.GetViewerPages(document,false);
                returnstring.Append(viewerPage);
                returnstring.Append("<input type='hidden' id='pagecount' value='" + pdfviewersetting.PageCount + "'>");
                returnstring.Append("<input type='hidden' id='hiddenfield' name='Field' value='" + pdfviewersetting.PageUniqueSrc + "'>");
                returnstring.Append("<input type='hidden' id='hiddenfield1' name='Field' value='" + pdfviewersetting.PageUniqueID + "'>");
                returnstring.Append("<input type='hidden' id='viewpage' name='Field' value='1'>");
                returnstring.Append("<div style='display:none;' id='status'>1</div>");
                returnstring.Append("<div style='display:none;' id='threadrun'>running</div>");
                returnstring.Append("<iframe id='pdf-prntdociframe-dcx' src name='pdfe-prntf' frameborder='0' style='height:0px;width:0px;'></iframe>");
                // The entry has no time limit (DateTime.MaxValue and TimeSpan.Zero) and is dropped
                // when the temps folder under the application base changes. Cache.Add keeps an
                // existing entry with the same key instead of replacing it.
                HttpContext.Current.Cache.Add(UniqueID, document, new CacheDependency(AppDomain.CurrentDomain.BaseDirectory + "//temps"), DateTime.MaxValue, TimeSpan.Zero, System.Web.Caching.CacheItemPriority.AboveNormal, null);
            }
              returnstring.Append("</div>");
              returnstring.Append("</center>");
              // Height.Value is used bare with px appended, so an empty Height gives a 0px
              // progress overlay.
              returnstring.Append("<div id='progress' style='display:none;background-color:#ccc;opacity:0.8;height:" + pdfviewersetting.Height.Value + "px; width:100%;' ><table style='height:100%; width:100%;'><tr><td valign='middle' align='center'><h1>Preparing to print...</h1><img src='" + PDFViewerResource.progressURL + "'></td></tr></table></div>" +
                  "<div id='printpopup' class='popup'>Please wait untill file has been rendered before printing.<br/> Try again in a few seconds</div><div id='bg' class='popup_bg'></div> ");
              // A bool concatenates as True or False, and that text is the field's value.
              returnstring.Append("<input type='hidden' id='ispageloadedstatus' value='" + pdfviewersetting.IsDocumentLoaded + "'>");
         
        returnstring.Append("</div>");
      
      
        System.Web.Mvc.MvcHtmlString mvchtml = MvcHtmlString.Create(returnstring.ToString());
        
        html.Write(mvchtml);
      
    }

    /// <summary>
    /// Maps ScrollBars to CSS overflow. Horizontal scrolls on x and hides y, Vertical does the
    /// reverse, and None hides both.
    /// </summary>
    private string GetScrollBarStyle()
    {
        String style = null;

        switch (pdfviewersetting.ScrollBars)
        {
            case ScrollBars.Auto:
                style = "overflow:auto;";
                break;
            case ScrollBars.Both:
                style = "overflow:scroll;";
                break;
            case ScrollBars.Horizontal:
                style = "overflow:scroll;overflow-y:hidden;";
                break;
            case ScrollBars.Vertical:
                style = "overflow:scroll;overflow-x:hidden;";
                break;
            case ScrollBars.None:
                style = "overflow:hidden;";
                break;
        }
        return style;
    }
    }


}
