/*
 * An IHttpModule that answers viewer requests in AuthorizeRequest, before the request handler
 * runs, by inspecting request parameters. Requests without theme go to a PDF download, a printable
 * page list or a single page image, each looked up in the ASP.NET cache under the uid parameter.
 * Requests with theme=default are transferred to toolbar image resources. Handlers that answer a
 * request call Response.End, so later pipeline stages and the MVC controller are skipped.
 */
using System;
using System.Linq;
using System.IO;
using System.Web;
using System.Web.Security;
using System.Web.Caching;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Reflection;
namespace Obretec.PDFOne.Extensions.MVC
{
    public class PDFViewerHttpHandlerModule : IHttpModule
    {
        public PDFViewerHttpHandlerModule()
        { }

        #region IHttpModule Members

        public void Dispose()
        {
        }

        /// <summary>
        /// Only the AuthorizeRequest handler acts on the request; the other three handlers below do
        /// nothing with it.
        /// </summary>
        public void Init(HttpApplication context)
        {
            context.BeginRequest
    += new EventHandler(context_BeginRequest);

            context.PreRequestHandlerExecute
              += new EventHandler(context_PreRequestHandlerExecute);
            context.EndRequest
              += new EventHandler(context_EndRequest);
            context.AuthorizeRequest += new EventHandler(context_AuthorizeRequest);
        }

        private void context_AuthorizeRequest(object sender, EventArgs e)
        {
            HttpContext context = ((HttpApplication)sender).Context;
            // Request[...] searches the query string, form, cookies and server variables. The
            // checks run in priority order: download, then isprint, then data=cache. A request
            // matching none of them passes through. A download request without data=cache also
            // passes through, because ProcessSaveDocument checks data again.
            if (context.Request["theme"] == null)
            {
                if (context.Request["download"] != null)
                {
                    this.ProcessSaveDocument(context);
                }
                else
                {
                    if (context.Request["isprint"] != null)
                    {
                        this.ProcessPrintPagesRequest(context);
                    }
                    else
                    {
                        if (context.Request["data"] == "cache")
                        {
                            this.ProcessCacheRequest(context);
                        }
                    }

                }

            }
            if (context.Request["theme"] != null)
            {
                if (context.Request["theme"] == "default")
                {
                    // url must be present, since ToString is called on it. Each listed value
                    // transfers to its toolbar image resource, and any other value lets the
                    // request continue.
                    switch (context.Request["url"].ToString())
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
        }

        /// <summary>
        /// SingleOrDefault returns null when no loaded assembly has the name and throws when more
        /// than one does.
        /// </summary>
        private Assembly GetAssemblyByName(string name)
        {
            return AppDomain.CurrentDomain.GetAssemblies().
              SingleOrDefault(assembly => assembly.GetName().Name == name);
        }

        private void context_PreRequestHandlerExecute(object sender, EventArgs e)
        {
            HttpContext context = ((HttpApplication)sender).Context;

        }

        private void context_EndRequest(object sender, EventArgs e)
        {
        }
        private void context_BeginRequest(object sender,
        EventArgs e)
        {
            HttpContext context = ((HttpApplication)sender).Context;
        }

        private void ProcessSaveDocument(HttpContext context)
        {

            if (context.Request["data"] == "cache")
            {
                context.Response.Clear();
                context.Response.ClearHeaders();

                // uid is required. The raw PDF bytes come from the cache entry uid + "inputfile",
                // which is separate from the PDFDocument stored under uid itself.
                string UniqueId = context.Request["uid"].ToString();
                string UniqueSerialID = UniqueId.Replace(".", "_");
                UniqueSerialID = UniqueSerialID.Replace("=", "_");
                UniqueSerialID = UniqueSerialID.Replace("?", "_");
                UniqueSerialID = UniqueSerialID.Replace("&", "_");
                PDFDocument objIDoc = (PDFDocument)context.Cache[UniqueId];
                byte[] doc = (byte[])context.Cache[UniqueId + "inputfile"];
                // A missing entry becomes an HTTP 404 rather than an empty download.
                if (doc == null)
                {
                    throw new HttpException(404, "The document is not in the cache.");
                }
                context.Response.OutputStream.Write(doc, 0, doc.Length);
                context.Response.ContentType = "Application/pdf";
                // The file is sent as an attachment named after the uid, so uid "abc" downloads as
                // abc.pdf.
                context.Response.AddHeader("Content-Disposition", "attachment; filename=\""
                + context.Request["uid"].ToString() + ".pdf" + "\"");
                context.Response.End();
            }
        }

        #region Print Methods
        private void ProcessPrintPagesRequest(HttpContext context)
        {
            // Output is written in two parts. First, a Page holding the print stylesheet, a form
            // and the iframe-print script include is executed into a string and written. Then the
            // page list markup is appended after it.
            context.Response.Clear();
            context.Response.ClearHeaders();
            string UniqueId = context.Request["uid"].ToString();
            Page pg = new Page();
            HtmlLink link = new HtmlLink();
            link.Href = PDFViewerResource.CssPrintFile;
            link.Attributes.Add("rel", "stylesheet");
            link.Attributes.Add("type", "text/css");
            pg.Controls.Add(link);
            HtmlForm frm = new HtmlForm();
            frm.ID = "theForm";
            pg.ClientScript.RegisterClientScriptInclude("Resource", PDFViewerResource.JQIFramePrintFile);
            pg.Controls.Add(frm);
            using (StringWriter sw = new StringWriter())
            {
                //Read the sourse of our custom page into a string writer
                HttpContext.Current.Server.Execute(pg, sw, false);
                context.Response.ContentType = "text/plain";
                context.Response.Write(sw.ToString());
            }
            // The response is buffered, so this later ContentType replaces the text/plain set
            // above and the whole output goes out as text/html.
            context.Response.ContentType = "text/html";
            // printDPI is required and must parse as an integer, for example "300" becomes 300f.
            // It is parsed before the data check, so a bad value fails even when data is not
            // cache.
            float printDPI = int.Parse(context.Request["printDPI"].ToString());

            if (context.Request["data"] == "cache")
            {

                PDFDocument objIDoc = (PDFDocument)context.Cache[UniqueId];
                if (objIDoc == null)
                {
                    throw new HttpException(404, "The document is not in the cache.");
                }
                // A one-off settings object carries uid, page count and DPI into PageManager,
                // which is told to start at page 1.
                int noOfPage = ((CstPDFDoc)objIDoc).GetPageCount();
                PDFViewerSettings ViewerSetting = new PDFViewerSettings();
                ViewerSetting.MyUniqueID = UniqueId;
                ViewerSetting.PageCount = noOfPage;
                ViewerSetting.dpi = printDPI;
                PageManager objPageManager = new PageManager(ViewerSetting);
                objPageManager.InitialPage = 1;
                string page = objPageManager.GetPrinterPages(objIDoc, printDPI);
                context.Response.Write(page);
                context.Response.End();
            }
        }
        #endregion


        private void ApplyTheme(HttpContext context)
        { }

        private void ProcessCacheRequest(HttpContext context)
        {
            string UniqueId = context.Request["uid"].ToString();

            PDFDocument objIDoc = (PDFDocument)context.Cache[UniqueId];

            // Only plain page requests are answered here. When addpages is present or nothing is
            // cached under uid, the request is not ended and continues down the pipeline.
            if (context.Request["addpages"] == null && objIDoc != null)
            {
                // Page must parse as an integer. PDFViewerPage renders that page to a stream, and
                // its bytes are returned as image/png.
                int page = int.Parse(context.Request["Page"]);
                IPDFPage objPageImage = new PDFViewerPage();
                MemoryStream objMemoryStream = objPageImage.GetPageStream(page, 96, objIDoc);
                context.Response.Clear();
                context.Response.ContentType = "image/png";
                context.Response.BinaryWrite(objMemoryStream.ToArray());
                context.Response.End();
            }
        }

        static readonly TimeSpan CACHE_DURATION = TimeSpan.FromHours(10);
        #endregion

    }
}
