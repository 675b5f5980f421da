/*
 * Holds the toolbar's settings: background color, position, visibility options, the page-number
 * block and eight buttons. Each child object is created on first read and then kept. Each button
 * gets a fixed id, such as gt-first-xdoc, that serves as both its element id and its CSS class
 * prefix. ButtonHeight and ButtonWidth are internal sizes that Menubar computes from the button
 * images and ToolBarButton reads when rendering.
 */
using System.Drawing.Design;
using System.Web.UI.Design; 
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Drawing;
using System.ComponentModel.Design.Serialization;  


namespace Obretec.PDFOne.Extensions.MVC
{
    public sealed class ToolBar
    {
        private Color _BackgroundColor;
        private int _ButtonHeight = 40;
        private int _ButtonWidth = 40;
        private bool _visible = true;
        /// <summary>
        /// Display keyword kept in step by the private Visible setter: block for true, none for
        /// false.
        /// </summary>
        private string _IntenalVisible = "block";
        private ToolBarButton _FirstPage;
        private ToolBarButton _PrevPage;
        private ToolBarButton _NextPage;
        private ToolBarButton _LastPage;
        private ToolBarButton _PrintPage;
        private ToolBarButton _SavePage;
        private ToolBarButton _ZoomoutPage;
        private ToolBarButton _ZoominPage;
        private Position _position;
        private VisibilityOptions _visibilityOptions;
        private PageNumber _pagenumber; 
        public ToolBar()
        {
        }

        public VisibilityOptions VisibilityOptions
        {
            get
            {
                // Because of lazy creation, reading VisibilityOptions or PageNumber from the same
                // toolbar always gives the same instance to configure.
                if (_visibilityOptions == null)
                {
                    _visibilityOptions = new VisibilityOptions();
                }
                return _visibilityOptions;
            }
        }

        public PageNumber PageNumber
        {
            get
            {
                if (_pagenumber == null)
                {
                    _pagenumber = new PageNumber();
                }
                return _pagenumber;
            }
        }
        public Color BackgroundColor
        {
            get
            {
                // An unset Color has the name "0". The first read stores LightSlateGray in its
                // place, so Menubar's IsEmpty check then sees a non-empty color.
                if (_BackgroundColor.Name == "0")
                {
                    _BackgroundColor = Color.LightSlateGray;
                }
                return _BackgroundColor;
            }
            set
            {
                _BackgroundColor = value;
            }
        }

        /// <summary>
        /// Defaults to the enum's default value. Menubar treats Top as the top edge and every other
        /// value as the bottom.
        /// </summary>
        public Position Position
        {
            get
            {
                return _position;
            }
            set
            {
                _position = value;
            }
        }
        internal int ButtonHeight
        {
            get
            {
                // Zero reads as 40, the same base Menubar uses for a button without an image
                // before adding 6 px of padding.
                if (_ButtonHeight == 0)
                {
                    _ButtonHeight = 40;
                }
                return _ButtonHeight;
            }
            set
            {
                _ButtonHeight = value;
            }
        }
        internal int ButtonWidth
        {
            get
            {
                // Zero reads as 40. Menubar adds 8 px of padding to the width it stores here.
                if (_ButtonWidth == 0)
                {
                    _ButtonWidth = 40;
                }
                return _ButtonWidth;
            }
            set
            {
                _ButtonWidth = value;
            }
        }

        /// <summary>
        /// Unlike the other buttons, FirstPage has a setter, so a replacement button can be
        /// assigned. That button keeps whatever id its own constructor was given.
        /// </summary>
        public ToolBarButton FirstPage
        {
            get
            {
                if (_FirstPage == null)
                {
                    _FirstPage = new ToolBarButton("gt-first-xdoc");
                }
                return _FirstPage;
            }
            set
            {
                _FirstPage = value;
            }
        }

        /// <summary>
        /// Util's sizing helpers read ImageURL from all eight buttons, whether visible or not, so a
        /// hidden button's image still affects the shared size.
        /// </summary>
        public ToolBarButton PrevPage
        {
            get
            {
                if (_PrevPage == null)
                {
                    _PrevPage = new ToolBarButton("gt-prev-xdoc");
                }
                return _PrevPage;
            }
        }

        public ToolBarButton NextPage
        {
            get
            {
                if (_NextPage == null)
                {
                    _NextPage = new ToolBarButton("gt-next-xdoc");
                }
                return _NextPage;
            }
        }
        public ToolBarButton LastPage
        {
            get
            {
                if (_LastPage == null)
                {
                    _LastPage = new ToolBarButton("gt-last-xdoc");
                }
                return _LastPage;
            }
        }
        public ToolBarButton PrintPage
        {
            get
            {
                if (_PrintPage == null)
                {
                    _PrintPage = new ToolBarButton("gt-print-xdoc");
                }
                return _PrintPage;
            }
        }
        public ToolBarButton SavePage
        {
            get
            {
                if (_SavePage == null)
                {
                    _SavePage = new ToolBarButton("gt-save-xdoc");
                }
                return _SavePage;
            }
        }
        public ToolBarButton ZoomOutPage
        {
            get
            {
                if (_ZoomoutPage == null)
                {
                    _ZoomoutPage = new ToolBarButton("gt-zoomout-xdoc");
                }
                return _ZoomoutPage;
            }
        }
        public ToolBarButton ZoomInPage
        {
            get
            {
                if (_ZoominPage == null)
                {
                    _ZoominPage = new ToolBarButton("gt-zoomin-xdoc");
                }
                return _ZoominPage;
            }
        }
        /// <summary>
        /// Private, so only ToolBar itself can set it; the setter keeps IntenalVisible in step.
        /// </summary>
        private bool Visible
        {
            get
            {
                return _visible;
            }
            set
            {
                if (value)
                {
                    _IntenalVisible = "block";
                }
                else
                {
                    _IntenalVisible = "none";
                }
                _visible = value;
            }
        }
        internal string IntenalVisible
        {
            get
            {
                return _IntenalVisible;
            }
        }
    }

}
