/*
 * Builds the HTML for a whole document in four ways: viewer pages or print pages, each from either
 * a PDFDocument or stored page rows in a SqlDataReader. The shared objViewer settings supply the
 * page count, element id prefix, image source prefix, current page and height. InitialPage sets
 * where the document-based viewer loop starts. The reader overloads read width, height and page
 * number from columns 0, 1 and 2, and expect the reader to be on its first row already. Print
 * output ends with hidden inputs for the image path and page count.
 */
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using Obretec.PDFOne;
namespace Obretec.PDFOne.Extensions.MVC
{
    internal class PageManager
    {
        private PDFViewerSettings objViewer;
        /// <summary>
        /// Replaced by each GetViewerPages call; the printer methods use a local builder of the
        /// same name instead.
        /// </summary>
        internal StringBuilder buildAllpages;
        internal int initialPage = 1;
        internal SqlConnection connection;
        /// <summary>
        /// Write-only and defaults to 1; it only affects GetViewerPages(PDFDocument, bool).
        /// </summary>
        public int InitialPage
        {
            set { initialPage = value; }
        }
        public PageManager(PDFViewerSettings objViewersetting)
        {
            objViewer = objViewersetting;
        }

        /// <summary>
        /// Loops from initialPage to PageCount inclusive, so initialPage 2 and PageCount 4 give
        /// pages 2, 3 and 4, and an initialPage past PageCount gives an empty string. Each page
        /// gets a new PDFDomBuilder, which reads the screen DPI again. With IsInserInDB set, every
        /// page in the range is inserted into the database.
        /// </summary>
        internal string GetViewerPages(PDFDocument objDoc, bool IsInserInDB)
        {
            IHtmlDomBuilder objDomBuilder;
            string pageDomString = null;
            buildAllpages = new StringBuilder();
            for (int pagenumber = initialPage; pagenumber <= objViewer.PageCount; pagenumber++)
            {
                objDomBuilder = new PDFDomBuilder(objViewer, objDoc);
                pageDomString = objDomBuilder.BuildViewerPage(pagenumber, IsInserInDB);
                buildAllpages.Append(pageDomString);
            }
            return buildAllpages.ToString();
        }


        /// <summary>
        /// Builds the same viewer layout as PDFDomBuilder.BuildViewerPage from stored sizes, with
        /// no rendering or database writes. The do-while handles the current row before calling
        /// Read, so the caller must already have called Read and got true. Columns must hold int
        /// values, since they are unboxed directly.
        /// </summary>
        internal string GetViewerPages(SqlDataReader objSqlDataReader)
        {
            int pageHeight, pageWidth, pagenumber;
            int count = 1;
            string strplaceholderdisplay;
            int loadcount = 1;
            buildAllpages = new StringBuilder();
            do
            {
                pageHeight = (int)objSqlDataReader[1];
                pageWidth = (int)objSqlDataReader[0];
                pagenumber = (int)objSqlDataReader[2];
                // Both branches set display:block, so every placeholder is shown.
                if (pagenumber <= objViewer.CurrentPage)
                {
                    strplaceholderdisplay = "display:block";
                    if (loadcount == 1)
                    {
                        if (pageHeight <= objViewer.Height.Value)
                        {
                            loadcount = 2;
                        }
                    }
                }
                else
                {
                    strplaceholderdisplay = "display:block";
                }

                ////Place Holder Div
                buildAllpages.Append("<div id='" + objViewer.PageUniqueID + pagenumber + "' class='git-page-content-placeholder' style='height:" + (pageHeight + 8) + "px;width:" + pageWidth + "px;" + strplaceholderdisplay + "'>");

                ////Place Holder Table
                buildAllpages.Append("<center>");
                // Ids follow PageUniqueID + page number + suffix, and the placeholder is 8 px
                // taller than the page to fit the 8 px paragraph below the image. Unlike
                // BuildViewerPage, the div has no position:relative and neither element carries
                // onmousedown.
                buildAllpages.Append("<div class='loading' id='" + objViewer.PageUniqueID + pagenumber + "loading' style='display: block;'>");

                buildAllpages.Append("<table id='" + objViewer.PageUniqueID + pagenumber + "tbl' style='width:" + pageWidth + "px;height:" + pageHeight + "px;'>");
                buildAllpages.Append("<tbody>");
                buildAllpages.Append("<tr style='background-color:#bcc7d8;'>");
                buildAllpages.Append("<td align='center' valign='middle'>");


                if (pagenumber == 1)
                {
                    buildAllpages.Append("<img id='loadimg' src='" + PDFViewerResource.loadImage + "'>");
                }
                else
                {
                    buildAllpages.Append("<img src='" + PDFViewerResource.loadImage + "'>");
                }
                buildAllpages.Append("<br>");
                buildAllpages.Append("<span id='" + objViewer.PageUniqueID + pagenumber + "imgpn' style='font-size:15px;'>" + pagenumber + "</span>");
                buildAllpages.Append("</td>");
                buildAllpages.Append("</tr>");
                buildAllpages.Append("</tbody>");
                buildAllpages.Append("</table>");
                buildAllpages.Append("</div>");

                ////Image Viewer Section
                buildAllpages.Append("</center>");
                buildAllpages.Append("<center>");

                buildAllpages.Append("<img class='git-xdoc-page' oncontextmenu='return false;' id='" + objViewer.PageUniqueID + pagenumber + "img'");
                // Only page 1 gets a src and the Pageloaded onload; other pages get
                // LoadPagesFromJQ and no src.
                if (pagenumber == 1)
                {
                    buildAllpages.Append("src='" + objViewer.PageUniqueSrc + pagenumber + "'");
                }

                if (pagenumber == 1)
                {
                    buildAllpages.Append("onload=\"$(this).Pageloaded(this,'" + objViewer.PageUniqueID + pagenumber + "','" + pagenumber + "');\" style='padding:0px;margin:0px;display:none;height:" + pageHeight + "px;width:" + pageWidth + "px;' >");
                }
                else
                {
                    buildAllpages.Append("onload=\"$(this).LoadPagesFromJQ(this);\" style='padding:0px;margin:0px;display:none;height:" + pageHeight + "px;width:" + pageWidth + "px;' >");
                }

                buildAllpages.Append("<p style='padding:0px;margin:0px;width:10px;height:8px;' class='noprint'>");
                buildAllpages.Append("</p>");
                buildAllpages.Append("</center>");
                ////Place Holder Div End
                buildAllpages.Append("</div>");

                count++;
            }
            while (objSqlDataReader.Read());

            return buildAllpages.ToString();
        }


        /// <summary>
        /// A single-page document gets one block whose image calls printIframe when loaded.
        /// Otherwise page 1 is written here with a page break and LoadPrintPage, pages 2 to
        /// PageCount-1 come from PDFDomBuilder.BuildPrinterPage, and the last page gets an empty
        /// src and printIframe. For PageCount 4 the loop covers pages 2 and 3; for PageCount 2 it
        /// runs zero times.
        /// </summary>
        internal string GetPrinterPages(PDFDocument objIDoc, float DPI)
        {
            StringBuilder buildAllpages = new StringBuilder();
            IHtmlDomBuilder objDomBuilder;
            string pageDomString = null;
            int pagenumber = 1;
            float pageheight, pagewidth;
            if (objViewer.PageCount == 1)
            {
                // Sizes stay float, so a fractional page size appears with decimals, such as
                // 612.5. The first image's src is PageUniqueSrc followed by 1 and &prnt=1.
                pageheight = (float)((CstPDFPage)((CstPDFDoc)objIDoc).GetPage(1)).GetHeight(PDFMeasurementUnit.Pixel);
                pagewidth = (float)((CstPDFPage)((CstPDFDoc)objIDoc).GetPage(1)).GetWidth(PDFMeasurementUnit.Pixel);

                buildAllpages.Append("<div class='git-page-content-placeholder' width=" + pagewidth + " height=" + pageheight + "><img class='git-xdoc-page' id='" + objViewer.PageUniqueID + "prnt1' alt src='" + objViewer.PageUniqueSrc + 1 + "&prnt=1'   " + "onload='printIframe();' style='width:" + pagewidth + "px; height:" + pageheight + "px;' /></div>");

            }
            else
            {
                pageheight = (float)((CstPDFPage)((CstPDFDoc)objIDoc).GetPage(1)).GetHeight(PDFMeasurementUnit.Pixel);
                pagewidth = (float)((CstPDFPage)((CstPDFDoc)objIDoc).GetPage(1)).GetWidth(PDFMeasurementUnit.Pixel);
                buildAllpages.Append("<div class='git-page-content-placeholder' style='page-break-after:always' " + "width=" + pagewidth + " height=" + pageheight + "><img class='git-xdoc-page'  id='" + objViewer.PageUniqueID + "prnt1' src='" + objViewer.PageUniqueSrc + 1 + "&prnt=1'  onload=\"LoadPrintPage(this,'" + objViewer.PageUniqueID + "prnt','" + pagenumber + "')\" style='width:" + pagewidth + "px; " + "height:" + pageheight + "px;'  /></div>");

                // Each middle page gets its own PDFDomBuilder. None of them is page 1, so their
                // images have no src in the markup.
                int noOfPage = objViewer.PageCount;
                for (int i = 2; i < noOfPage; i++)
                {
                    objDomBuilder = new PDFDomBuilder(objViewer, objIDoc);
                    pageDomString = objDomBuilder.BuildPrinterPage(i);
                    buildAllpages.Append(pageDomString);
                }
                pageheight = (float)((CstPDFPage)((CstPDFDoc)objIDoc).GetPage(noOfPage)).GetHeight(PDFMeasurementUnit.Pixel);
                pagewidth = (float)((CstPDFPage)((CstPDFDoc)objIDoc).GetPage(noOfPage)).GetWidth(PDFMeasurementUnit.Pixel);

                // The last page's id ends with PageCount, for example pvprnt4 in a four-page
                // document.
                buildAllpages.Append("<div class='git-page-content-placeholder' width=" + pagewidth + " height=" + pageheight + "><img class='git-xdoc-page' id='" + objViewer.PageUniqueID + "prnt" + noOfPage + "' " + "alt src=''  onload='printIframe();' style='width:" + pagewidth + "px; height:" + pageheight + "px;' /></div>");

            }

            // Hidden inputs put the image source prefix (id path) and the page count (id
            // PagesCount) into the markup.
            buildAllpages.Append("<input type='hidden' id='path' name='Field' value='" + objViewer.PageUniqueSrc + "'>");
            buildAllpages.Append("<input type='hidden' id='PagesCount' value='" + objViewer.PageCount + "'>");

            return buildAllpages.ToString();
        }

        /// <summary>
        /// Same layout as the PDFDocument overload, but built from reader rows in page order,
        /// starting at the current row, with middle pages written inline. Read is called once per
        /// middle page and once for the last page, and its result is not checked, so the reader
        /// needs at least PageCount rows.
        /// </summary>
        internal string GetPrinterPages(SqlDataReader objSqlDataReader, float DPI)
        {
            StringBuilder buildAllpages = new StringBuilder();
            IHtmlDomBuilder objDomBuilder;
            string pageDomString = null;
            int pagenumber = 1;
            int pageheight, pagewidth;
            if (objViewer.PageCount == 1)
            {

                pageheight = (int)objSqlDataReader[1];
                pagewidth = (int)objSqlDataReader[0];

                buildAllpages.Append("<div class='git-page-content-placeholder' width=" + pagewidth + " height=" + pageheight + "><img class='git-xdoc-page' id='" + objViewer.PageUniqueID + "prnt1' alt src='" + objViewer.PageUniqueSrc + 1 + "&prnt=1'   " + "onload='printIframe();' style='width:" + pagewidth + "px; height:" + pageheight + "px;' /></div>");
            }
            else
            {

                pageheight = (int)objSqlDataReader[1];
                pagewidth = (int)objSqlDataReader[0];
                buildAllpages.Append("<div class='git-page-content-placeholder' style='page-break-after:always' " + "width=" + pagewidth + " height=" + pageheight + "><img class='git-xdoc-page'  id='" + objViewer.PageUniqueID + "prnt1' src='" + objViewer.PageUniqueSrc + 1 + "&prnt=1'  onload=\"LoadPrintPage(this,'" + objViewer.PageUniqueID + "prnt','" + pagenumber + "')\" style='width:" + pagewidth + "px; " + "height:" + pageheight + "px;'  /></div>");

                int noOfPage = objViewer.PageCount;
                for (int i = 2; i < noOfPage; i++)
                {
                    objSqlDataReader.Read();

                    pageheight = (int)objSqlDataReader[1];
                    pagewidth = (int)objSqlDataReader[0];
                    pagenumber = (int)objSqlDataReader[2];
                    // CurrentPage is written only when it already equals 1 and the page fits
                    // within Height.
                    if (pagenumber <= objViewer.CurrentPage)
                    {
                        if (objViewer.CurrentPage == 1)
                        {
                            if (pageheight <= objViewer.Height.Value)
                            {
                                objViewer.CurrentPage = 1;
                            }
                        }
                    }


                    buildAllpages.Append("<div class='git-page-content-placeholder' width=" + pagewidth + " height=" + pageheight + " style='page-break-after:always'><img class='git-xdoc-page' style='background-color: #fff;' oncontextmenu='return false;' id='" + objViewer.PageUniqueID + "prnt" + pagenumber + "'");
                    if (pagenumber == 1)
                    {
                        buildAllpages.Append("src='" + objViewer.PageUniqueSrc + pagenumber + "'");
                    }

                    if (pagenumber == 1)
                    {
                        buildAllpages.Append("onload=\"LoadPrintPage(this,'" + objViewer.PageUniqueID + "prnt','" + pagenumber + "')\" style='display:none;height:" + pageheight + "px;width:" + pagewidth + "px;' ></div>");
                    }
                    else
                    {
                        buildAllpages.Append("onload=\"LoadPrintPage(this,'" + objViewer.PageUniqueID + "prnt','" + pagenumber + "')\" style='display:none;height:" + pageheight + "px;width:" + pagewidth + "px;' ></div>");
                    }


                }


                // This final Read moves to the last page row. Either branch below gives an id
                // ending in that row's page number, because the first branch uses PageCount only
                // when the two are equal.
                objSqlDataReader.Read();
                pageheight = (int)objSqlDataReader[1];
                pagewidth = (int)objSqlDataReader[0];
                pagenumber = (int)objSqlDataReader[2];

                if (objViewer.PageCount == pagenumber)
                {
                    buildAllpages.Append("<div class='git-page-content-placeholder' width=" + pagewidth + " height=" + pageheight + "><img class='git-xdoc-page' id='" + objViewer.PageUniqueID + "prnt" + objViewer.PageCount + "' " + "alt src=''  onload='printIframe();' style='width:" + pagewidth + "px; height:" + pageheight + "px;' /></div>");
                }
                else
                {
                    buildAllpages.Append("<div class='git-page-content-placeholder' width=" + pagewidth + " height=" + pageheight + "><img class='git-xdoc-page' id='" + objViewer.PageUniqueID + "prnt" + pagenumber + "' " + "alt src=''  onload='printIframe();' style='width:" + pagewidth + "px; height:" + pageheight + "px;' /></div>");
                }
            }

            buildAllpages.Append("<input type='hidden' id='path' name='Field' value='" + objViewer.PageUniqueSrc + "'>");
            buildAllpages.Append("<input type='hidden' id='PagesCount' value='" + objViewer.PageCount + "'>");

            return buildAllpages.ToString();
        }
    }
}
