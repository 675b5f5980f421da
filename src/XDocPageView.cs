/*
 * Serves HTTP requests for a cached PDF viewer: page images, the whole document as a download,
 * printable page markup, and transfers to toolbar images. ProcessRequest picks one path from the
 * theme, download, isprint and data parameters. Each document path reads the document from the
 * ASP.NET cache by the uid parameter; this handler never adds entries. Requests that match no path
 * leave the response empty.
 */
using System;
using System.Web;
using System.IO;
using System.Web.UI;

namespace Obretec.PDFOne.Extensions.MVC
{
    public class XDocPageView : IHttpHandler
    {
        #region IHttpHandler Members

        /// <summary>
        /// Priority runs theme, then download, then isprint, then data=cache; for example,
        /// uid=x&amp;download=1&amp;isprint=1 downloads the file. Request[...] searches the query
        /// string, form, cookies and server variables.
        /// </summary>
        void IHttpHandler.ProcessRequest(HttpContext context)
        {
            if (context.Request["theme"] == null)
            {
                if (context.Request["download"] == null)
                {
                    if (context.Request["isprint"] == null)
                    {
                        if (context.Request["data"] != null && context.Request["data"] == "cache")
                        {
                            ProcessCacheRequest(context);
                        }
                    }
                    else
                    {
                        ProcessPrintPagesRequest(context);
                    }
                }
                else
                {
                    ProcessSaveDocument(context);
                }
            }
            else if ((context.Request["theme"] != null && context.Request["theme"] == "default"))
            {
                // Only theme=default is handled: the url key picks a toolbar image and
                // TransferRequest reissues the request to that image's web resource URL. A missing
                // url parameter makes ToString throw, and an unknown key writes nothing.
                string URL = "";
                URL = context.Request["url"].ToString();
                switch (URL)
                {
                    case "2004.01.01.printimg":
                        context.Server.TransferRequest(PDFViewerResource.print);
                        break;
                    case "2004.01.01.saveimg":
                        context.Server.TransferRequest(PDFViewerResource.save);
                        break;
                    case "2004.01.01.firstimg":
                        context.Server.TransferRequest(PDFViewerResource.first);
                        break;
                    case "2004.01.01.previmg":
                        context.Server.TransferRequest(PDFViewerResource.prev);
                        break;
                    case "2004.01.01.nextimg":
                        context.Server.TransferRequest(PDFViewerResource.next);
                        break;
                    case "2004.01.01.lastimg":
                        context.Server.TransferRequest(PDFViewerResource.last);
                        break;
                    case "2004.01.01.zoominimg":
                        context.Server.TransferRequest(PDFViewerResource.zoomin);
                        break;
                    case "2004.01.01.zoomoutimg":
                        context.Server.TransferRequest(PDFViewerResource.zoomout);
                        break;
                }
            }
        }
        void ProcessSaveDocument(HttpContext context)
        {
            #region  cache
            // Only cached documents can be downloaded, and the response is sent from the original
            // file bytes stored under uid + "inputfile", not from the cached PDFDocument.
            if (context.Request["data"] != null && context.Request["data"] == "cache")
            {
                context.Response.Clear();
                context.Response.ClearHeaders();
                string uniqueid = context.Request["uid"].ToString();
                string OutputFilePath = uniqueid.Replace(".", "_");
                OutputFilePath = OutputFilePath.Replace("=", "_");
                OutputFilePath = OutputFilePath.Replace("?", "_");
                OutputFilePath = OutputFilePath.Replace("&", "_");
                PDFDocument ctriple2 = (PDFDocument)context.Cache[uniqueid];
                byte[] imgBytes;
                imgBytes = (byte[])context.Cache[uniqueid + "inputfile"];
                if (imgBytes == null)
                {
                    // A missing entry, such as one evicted from the cache, becomes a 404 error.
                    throw new HttpException(404, "The document is not in the cache.");
                }
                context.Response.OutputStream.Write(imgBytes, 0, imgBytes.Length);
                context.Response.ContentType = "Application/pdf";
                // The attachment disposition asks the browser to save the file rather than display
                // it, named after the uid with a .pdf extension; Response.End then stops the
                // request.
                context.Response.AddHeader("Content-Disposition", "attachment; filename=\"" + context.Request["uid"].ToString() + ".pdf\"");
                context.Response.End();
            }
            #endregion
        }
        /// <summary>
        /// Answers a print request with stylesheet and script markup followed by printer-page HTML
        /// from PageManager for the cached document.
        /// </summary>
        void ProcessPrintPagesRequest(HttpContext context)
        {
            context.Response.Clear();
            context.Response.ClearHeaders();
            string uniqueid = context.Request["uid"].ToString();

            #region ignore
            // A throwaway Page is executed only to render the stylesheet link, the form named
            // theForm and the script include into a string, which is written ahead of the page
            // markup.
            System.Web.UI.Page pg = new System.Web.UI.Page();

            System.Web.UI.HtmlControls.HtmlLink link;
            link = new System.Web.UI.HtmlControls.HtmlLink();
            link.Href = PDFViewerResource.CssPrintFile;
            link.Attributes.Add("rel", "stylesheet");
            link.Attributes.Add("type", "text/css");
            pg.Controls.Add(link);

            System.Web.UI.HtmlControls.HtmlForm form1 = new System.Web.UI.HtmlControls.HtmlForm();
            form1.ID = "theForm";

            pg.ClientScript.RegisterClientScriptInclude("Resource", PDFViewerResource.JQIFramePrintFile);
            pg.Controls.Add(form1);

            System.IO.StringWriter stringWriter = new System.IO.StringWriter();
            try
            {

                HttpContext.Current.Server.Execute(pg, stringWriter, false);
                context.Response.ContentType = "text/plain";
                context.Response.Write(stringWriter.ToString());
            }
            finally
            {
                if (stringWriter != null)
                {
                    stringWriter.Dispose();
                }
            }
            #endregion
            // This overrides the text/plain type set above, because both writes go into the same
            // response.
            context.Response.ContentType = "text/html";
            // printDPI is parsed as an integer, so a value such as 150.5 or a missing parameter
            // throws before any cache lookup.
            float printDPI = int.Parse(context.Request["printDPI"].ToString());
            if (context.Request["data"] != null && context.Request["data"] == "cache")
            {
                PDFDocument document;
                document = (PDFDocument)context.Cache[uniqueid];
                if (document == null)
                {
                    throw new HttpException(404, "The document is not in the cache.");
                }
                int PageCount = ((CstPDFDoc)document).GetPageCount();

                // A fresh settings object carries the uid, page count and dpi; the nonzero dpi
                // makes its page URL include a dpi parameter.
                PDFViewerSettings _Setting = new PDFViewerSettings();
                _Setting.MyUniqueID = uniqueid;
                _Setting.PageCount = PageCount;
                _Setting.dpi = printDPI;
                PageManager _pm = new PageManager(_Setting);
                _pm.InitialPage = 1;
                string str=_pm.GetPrinterPages(document,printDPI);

                context.Response.Write(str);
                context.Response.End();
            }
        }
        /// <summary>
        /// Streams one page of a cached document, chosen by the Page parameter, as a PNG rendered
        /// at 96 dpi. Requests that carry an addpages parameter or name an uncached uid get an
        /// empty response instead of an error.
        /// </summary>
        void ProcessCacheRequest(HttpContext context)
        {
            string uniqueid = context.Request["uid"].ToString();
            PDFDocument document;
            document = (PDFDocument)context.Cache[uniqueid];
            string addpages;
            addpages = context.Request["addpages"];
            if (addpages == null)
            {
                if (document != null)
                {
                    // A non-numeric or missing Page value makes int.Parse throw.
                    int page = int.Parse(context.Request["Page"]);

                    IPDFPage _page = new PDFViewerPage();
                    MemoryStream mstream = _page.GetPageStream(page, 96, document);
                    context.Response.Clear();
                    context.Response.ContentType = "image/png";
                    context.Response.BinaryWrite(mstream.ToArray());
                    context.Response.End();
                }
            }
        }
        bool IHttpHandler.IsReusable
        {
            // The handler has no instance fields, so ASP.NET can reuse one instance across
            // requests.
            get { return true; }
        }
        #endregion
    }
}
