/*
 * Generates the HTML for a single PDF page, either as an on-screen viewer block or as a print
 * block, sized from the page's pixel height and width. A viewer block holds a loading table and a
 * hidden page image whose onload calls client script. Only page 1 is given an image src in the
 * markup. When asked, the viewer path also renders the page to PNG and inserts it into a database
 * table linked to the document.
 */
using System;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.IO;
using Obretec.PDFOne;
namespace Obretec.PDFOne.Extensions.MVC
{
    internal class PDFDomBuilder : IHtmlDomBuilder
    {
        private PDFViewerSettings objDocSetting;
        private PDFDocument objPDFPage;
        private StringBuilder buildDomString;
        private float pageXDPI = 0;
        public PDFDomBuilder(PDFViewerSettings objdocsetting, PDFDocument objdoc)
        {
            objDocSetting = objdocsetting;
            objPDFPage = objdoc;
            // A Graphics for window handle zero is created only to read DpiX, then disposed right
            // away to release its device context.
            Graphics objGraphics = Graphics.FromHwndInternal(IntPtr.Zero);
            pageXDPI = objGraphics.DpiX;
            objGraphics.Dispose();
        }
        /// <summary>
        /// Returns viewer markup for one page and, when IsInserInDB is true, also stores the page
        /// image. Each call replaces buildDomString, so no markup carries over between calls.
        /// </summary>
        public string BuildViewerPage(int pagenumber, bool IsInserInDB)
        {
            buildDomString = new StringBuilder();
            string strplaceholderdisplay;
            // Sizes are read in pixels through the CstPDFDoc and CstPDFPage casts, so objPDFPage
            // must be that type. The cast to int truncates, so 791.9 becomes 791.
            int pageheight = (int)((CstPDFPage)((CstPDFDoc)objPDFPage).GetPage(pagenumber)).GetHeight(PDFMeasurementUnit.Pixel);
            int pagewidth = (int)((CstPDFPage)((CstPDFDoc)objPDFPage).GetPage(pagenumber)).GetWidth(PDFMeasurementUnit.Pixel);
            Bitmap bmp;
            Graphics g;
            byte[] byteArray;
            // Both branches choose display:block, so every placeholder is shown. CurrentPage is
            // written only when it already equals 1 and the page fits within Height.
            if (pagenumber <= objDocSetting.CurrentPage)
            {
                strplaceholderdisplay = "display:block";
                if (objDocSetting.CurrentPage == 1)
                {
                    if (pageheight <= objDocSetting.Height.Value)
                    {
                        objDocSetting.CurrentPage = 1;
                    }
                }
            }
            else
            {
                strplaceholderdisplay = "display:block";
            }
            ////Place Holder Div

            buildDomString.Append("<div id='" + objDocSetting.PageUniqueID + pagenumber + "' onmousedown='return false' class='git-page-content-placeholder' style='position:relative;height:" + (pageheight + 8) + "px;width:" + pagewidth + "px;" + strplaceholderdisplay + "'>");

            //Place Holder Table
            buildDomString.Append("<center>");

            // Ids are PageUniqueID plus page number plus a suffix. For ID "pv" and page 3 this
            // gives "pv3" (the outer div), "pv3loading", "pv3tbl", "pv3imgpn" and "pv3img". The
            // outer div is 8 px taller than the page, room for the 8 px paragraph after the image.
            buildDomString.Append("<div class='loading' id='" + objDocSetting.PageUniqueID + pagenumber + "loading' style='display: block;'>");

            buildDomString.Append("<table id='" + objDocSetting.PageUniqueID + pagenumber + "tbl' style='width:" + pagewidth + "px;height:" + pageheight + "px;'>");
            buildDomString.Append("<tbody>");
            buildDomString.Append("<tr style='background-color:#bcc7d8;'>");
            buildDomString.Append("<td align='center' valign='middle'>");
            if (pagenumber == 1)
            {
                buildDomString.Append("<img id='loadimg' src='" + PDFViewerResource.loadImage + "'>");
            }
            else
            {
                buildDomString.Append("<img src='" + PDFViewerResource.loadImage + "'>");
            }
            buildDomString.Append("<br>");
            buildDomString.Append("<span id='" + objDocSetting.PageUniqueID + pagenumber + "imgpn' style='font-size:15px;'>" + pagenumber + "</span>");
            buildDomString.Append("</td>");
            buildDomString.Append("</tr>");
            buildDomString.Append("</tbody>");
            buildDomString.Append("</table>");
            buildDomString.Append("</div>");

            //Image Viewer Section
            buildDomString.Append("</center>");
            buildDomString.Append("<center>");

            buildDomString.Append("<img class='git-xdoc-page' onmousedown='return false' oncontextmenu='return false;' id='" + objDocSetting.PageUniqueID + pagenumber + "img'");
            // Only page 1 gets a src, built by appending the page number to PageUniqueSrc, and an
            // onload that passes its id prefix and number to Pageloaded. Other pages have no src
            // and call LoadPagesFromJQ when loaded.
            if (pagenumber == 1)
            {
                buildDomString.Append("src='" + objDocSetting.PageUniqueSrc + pagenumber + "'");
            }

            if (pagenumber == 1)
            {
                buildDomString.Append("onload=\"$(this).Pageloaded(this,'" + objDocSetting.PageUniqueID + pagenumber + "','" + pagenumber + "');\" style='padding:0px;margin:0px;display:none;height:" + pageheight + "px;width:" + pagewidth + "px;' >");
            }
            else
            {
                buildDomString.Append("onload=\"$(this).LoadPagesFromJQ(this);\" style='padding:0px;margin:0px;display:none;height:" + pageheight + "px;width:" + pagewidth + "px;' >");
            }
            buildDomString.Append("<p style='padding:0px;margin:0px;width:10px;height:8px;' class='noprint'></p>");
            buildDomString.Append("</center>");
            //Place Holder Div End
            buildDomString.Append("</div>");
            // Draws the page on a white bitmap of its pixel size, encodes it as PNG and inserts it
            // as a new GITXDocPage row. This cast requires objPDFPage to also be an ExPlusPDFDoc.
            if (IsInserInDB)
            {
                bmp = new Bitmap(pagewidth, pageheight);
                g = Graphics.FromImage(bmp);
                g.PageUnit = GraphicsUnit.Pixel;
                g.Clear(Color.White);

                ((ExPlusPDFDoc)objPDFPage).RenderOnGraphics(g, pagenumber);
                g.Dispose();
                byteArray = new byte[0];
                using (MemoryStream stream = new MemoryStream())
                {
                    bmp.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                    stream.Close();
                    byteArray = stream.ToArray();
                }
                bmp.Dispose();

                // objDocSetting.sqlConnection must already be open. The parameterised lookup maps
                // MyUniqueID to XDocumentID, which stays -1 when no row matches.
                SqlCommand sqlCmd = new SqlCommand("select XDocumentID from GITXDocument where " + "DocumentID=@1", objDocSetting.sqlConnection);
                sqlCmd.Parameters.AddWithValue("@1", objDocSetting.MyUniqueID);
                SqlDataReader sqlReader = sqlCmd.ExecuteReader();
                int XDocumentID = -1;
                if (sqlReader.Read())
                {
                    XDocumentID = (int)sqlReader[0];
                }
                // The reader is closed before the INSERT because, without multiple active result
                // sets, a connection allows only one open reader and the next command uses the
                // same connection.
                sqlReader.Close();
                // Every call adds a row, so building the same page twice stores it twice.
                // PageStatus and PageImageType are both 1, and the two element columns get empty
                // strings.
                sqlCmd = new SqlCommand("INSERT INTO GITXDocPage ([XDocumentID],[PageDate],[PageStatus],[Width],[Height],[PageNumber],[PageImageType],[PageImageData],[PageTextElements],[PageImageElement]) VALUES(@1,@2,@3,@4,@5,@6,@7,@8,@9,@10)", objDocSetting.sqlConnection);
                sqlCmd.Parameters.AddWithValue("@1", XDocumentID);
                sqlCmd.Parameters.AddWithValue("@2", DateTime.Now);
                sqlCmd.Parameters.AddWithValue("@3", 1);
                sqlCmd.Parameters.AddWithValue("@4", pagewidth);
                sqlCmd.Parameters.AddWithValue("@5", pageheight);
                sqlCmd.Parameters.AddWithValue("@6", pagenumber);
                sqlCmd.Parameters.AddWithValue("@7", 1);
                sqlCmd.Parameters.AddWithValue("@8", byteArray);
                sqlCmd.Parameters.AddWithValue("@9", "");
                sqlCmd.Parameters.AddWithValue("@10", "");
                sqlCmd.ExecuteNonQuery();
            }
            return buildDomString.ToString();
        }
        /// <summary>
        /// Returns print markup for one page: a div with page-break-after, so each page starts a
        /// new printed sheet. Inside is a hidden image with id PageUniqueID + "prnt" + page number,
        /// for example "pvprnt2", whose onload calls LoadPrintPage with that prefix and number.
        /// </summary>
        public string BuildPrinterPage(int pagenumber)
        {
            buildDomString = new StringBuilder();
            int pageheight = (int)((CstPDFPage)((CstPDFDoc)objPDFPage).GetPage(pagenumber)).GetHeight(PDFMeasurementUnit.Pixel);
            int pagewidth = (int)((CstPDFPage)((CstPDFDoc)objPDFPage).GetPage(pagenumber)).GetWidth(PDFMeasurementUnit.Pixel);
            if (pagenumber <= objDocSetting.CurrentPage)
            {
                if (objDocSetting.CurrentPage == 0)
                {
                    if (pageheight <= objDocSetting.Height.Value)
                    {
                        objDocSetting.CurrentPage = 1;
                    }
                }
            }

            buildDomString.Append("<div class='git-page-content-placeholder' width=" + pagewidth + " height=" + pageheight + " style='page-break-after:always'><img class='git-xdoc-page' style='background-color: #fff;' oncontextmenu='return false;' id='" + objDocSetting.PageUniqueID + "prnt"+ pagenumber + "'");
            // As in the viewer markup, only page 1 gets a src. The two onload branches below
            // append identical text.
            if (pagenumber == 1)
            {
                buildDomString.Append("src='" + objDocSetting.PageUniqueSrc + pagenumber + "'");
            }


            if (pagenumber == 1)
            {
                buildDomString.Append("onload=\"LoadPrintPage(this,'" + objDocSetting.PageUniqueID + "prnt','" + pagenumber + "')\" style='display:none;height:" + pageheight + "px;width:" + pagewidth + "px;' ></div>");
            }
            else
            {
                buildDomString.Append("onload=\"LoadPrintPage(this,'" + objDocSetting.PageUniqueID + "prnt','" + pagenumber + "')\" style='display:none;height:" + pageheight + "px;width:" + pagewidth + "px;' ></div>");
            }



            return buildDomString.ToString();
        }
    }
}
