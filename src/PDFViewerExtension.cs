/*
 * Loads a PDF from a stream or a file path into a memory buffer and hands it to a lazily created
 * PDFDocument. It then marks the settings as loaded and stores the page count. Both LoadDocument
 * overloads return the same instance, so a view can chain loading and then Render, which needs the
 * document set here.
 */
using System.Web.Mvc;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.IO;
using System.Web;
using System.Web.Caching;
using System;
namespace Obretec.PDFOne.Extensions.MVC
{
    public class PDFViewerExtension : PDFBaseExtension
    {
        private PDFDocument objpdfDoc;
        private PDFViewerSettings objSetting;


        /// <summary>
        /// Created on first access and then reused, so repeated loads go into the same PDFDocument.
        /// </summary>
        internal PDFDocument Doc
        {
            get
            {
                if (objpdfDoc == null)
                {
                    objpdfDoc = new PDFDocument();
                }
                return objpdfDoc;
            }
        }

        public PDFViewerExtension()
        {
        }

        public PDFViewerExtension(PDFViewerSettings settings, ViewContext viewContext):base(settings,viewContext)
        {   
            objSetting = settings;           
        }
             
        /// <summary>
        /// Position stays 0 because the bytes were written straight into GetBuffer, so Load reads
        /// from the start. The raw bytes are cached under UniqueID + "inputfile" with the same
        /// no-expiry, temps-folder dependency as the document cache in Render.
        /// </summary>
        private void LoadPDFStream(MemoryStream inputFilememStream)
        {
            Doc.Load(inputFilememStream);
            
            document = Doc;

            byte[] bytes = inputFilememStream.ToArray();
            HttpContext.Current.Cache.Add(UniqueID + "inputfile", bytes, new CacheDependency(AppDomain.CurrentDomain.BaseDirectory + "//temps"), DateTime.MaxValue, TimeSpan.Zero, System.Web.Caching.CacheItemPriority.AboveNormal, null);
            pdfviewersetting.IsDocumentLoaded = true;
            pdfviewersetting.PageCount = Doc.GetPageCount();
        }
        
        public PDFViewerExtension LoadDocument(Stream stream)
        {
            MemoryStream inputFilememStream = new MemoryStream();
            inputFilememStream.SetLength(stream.Length);
            // Reads until the stream ends, as a read may give fewer bytes than asked; the cast limits
            // streams to int range, and the stream must support Length.
            int offset = 0, read;
            while ((read = stream.Read(inputFilememStream.GetBuffer(), offset, (int)(stream.Length) - offset)) > 0)
            {
                offset += read;
            }
            LoadPDFStream(inputFilememStream);
            return this;
        }
        /// <summary>
        /// As in the stream overload, the buffer is sized to the file's length before the bytes are
        /// read into it.
        /// </summary>
        public PDFViewerExtension LoadDocument(string PDFFileName)
        {
            MemoryStream inputFilememStream;
            using (var fs = File.OpenRead(PDFFileName))
            {
                inputFilememStream = new MemoryStream();
                inputFilememStream.SetLength(fs.Length);
                fs.Read(inputFilememStream.GetBuffer(), 0, (int)fs.Length);
            }
            
            LoadPDFStream(inputFilememStream);
            return this;
        }
       
    }
}
