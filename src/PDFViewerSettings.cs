using System.Drawing.Design;
using System.Drawing;
using System.Web.UI.WebControls;
using System.Data.SqlClient;

namespace Obretec.PDFOne.Extensions.MVC
{
    /// <summary>
    /// Per-viewer display settings, plus internal document state that the handler fills in before
    /// passing the settings to PageManager.
    /// </summary>
    public class PDFViewerSettings : PDFSetting
    {
       string pageUniqID;
       string pageUniqSrc;
        string objClientObjectName = "pdfviewer";
        /// <summary>
        /// XDocPageView serves page images only when data equals "cache", so URLs built from this
        /// value depend on it staying that way.
        /// </summary>
        internal string data = "cache";
        internal float dpi;
        ToolBar toolBars;
        ScrollBars scrollBars = ScrollBars.Auto;
        string theme = "";
        internal bool enableDBCaching;
        internal int CurrentPage = 1;
        internal bool IsDocumentLoaded
        {
            get { return _IsDocumentLoaded; }
            set { _IsDocumentLoaded = value; }
        }
        bool _IsDocumentLoaded = false;
        /// <summary>
        /// Derived once from PageUniqueSrc, then cached.
        /// </summary>
        internal string PageUniqueID
        {
            get
            {
                if (pageUniqID == null)
                {
                    pageUniqID = Util.GetPageUniquePageSource(PageUniqueSrc);
                }
                return pageUniqID;
            }
        }
        internal string PageUniqueSrc
        {
            get
            {
                // Built once and cached, so changing dpi or MyUniqueID afterwards has no effect on
                // it. A dpi of 0 leaves the dpi parameter out. For example, uid "abc" with dpi 150
                // gives "XDocPageView.axd?&uid=abc&dpi=150&data=cache&Page=", and a page number is
                // appended to that.
                if (pageUniqSrc == null)
                {
                    if (dpi == 0)
                    {
                        pageUniqSrc = "XDocPageView.axd?&uid=" + MyUniqueID + "&data=" + data + "&Page=";
                    }
                    else
                    {
                        pageUniqSrc = "XDocPageView.axd?&uid=" + MyUniqueID + "&dpi=" + dpi + "&data=" + data + "&Page=";
                    }
                }
                return pageUniqSrc;
            }
        }

        /// <summary>
        /// Gets or sets the client object name.
        /// </summary>
        /// <value>The name of the client object.</value>
        /// <remarks>
        /// <para>
        /// This property allows you to specify the variable name for client object.
        /// </para>
        /// <para>
        /// By default, the control is rendered as a client object named "<b>pdfviewer</b>".
        /// </para>
        /// <para>
        /// To prevent the error caused by same name of <see cref="ClientObjectName"/> property, set this
        /// value to some unique string.
        /// </para>
        /// </remarks>
        public string ClientObjectName
        {
            get { return objClientObjectName; }
            set { objClientObjectName = value; }
        }
        /// <summary>
        /// gets the toolbar properties.
        /// </summary>
        public ToolBar ToolBar
        {
            get
            {
                // Created on the first read, so ToolBar is never null and needs no setter.
                if (toolBars == null)
                {
                    toolBars = new ToolBar();
                }
                return toolBars;
            }
        }
        int pageCount;
        internal int PageCount
        {
            get { return pageCount; }
            set { pageCount = value; }
        }
        internal SqlConnection sqlConnection
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the settings of scroll bars.
        /// </summary>
        public ScrollBars ScrollBars
        {
            get { return scrollBars; }
            set { scrollBars = value; }
        }

        /// <summary>
        /// These overrides keep their own fields instead of the base auto-properties. Both start as
        /// Unit.Empty.
        /// </summary>
        Unit _height;
        public override Unit Height
        {
            get { return _height; }
            set { _height = value; }
        }
        Unit _width;
        public override Unit Width
        {
            get { return _width; }
            set { _width = value; }
        }

        public string Theme
        {
            get { return theme; }
            set { theme = value; }
        }
        Color _backgroundColor;
        public Color BackgroundColor
        {
            get { return _backgroundColor; }
            set { _backgroundColor = value; }
        }
    }
}
