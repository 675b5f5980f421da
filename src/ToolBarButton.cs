/*
 * Describes one toolbar button and renders it as HTML: an img when an image URL resolves,
 * otherwise an empty div styled by its theme class. The id given to the constructor serves as the
 * element id and, with the theme appended, as the CSS class. The size comes from the toolbar's
 * shared ButtonHeight and ButtonWidth.
 */
using System;
using System.Text;
using System.Web.UI.WebControls;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Web.UI.Design;
using System.Web.UI;
using System.ComponentModel.Design.Serialization;

namespace Obretec.PDFOne.Extensions.MVC
{
   public class ToolBarButton
    {
        private string _defaultImageURL = "";
        private string _tooltip;
          private string _ImageURL = "";
          private bool _visible = true;
    
        public ToolBarButton(string ids)
        {
            this.id = ids;
        }

         public bool Visible
        {
            get
            {
                return this._visible;
            }
            set
            {
                this._visible = value;
            }
        }

          public string Tooltip
        {
            get
            {
                return this._tooltip;
            }
            set
            {
                this._tooltip = value;
            }
        }
          private string id;
        /// <summary>
        /// Fallback image. Menubar sets it to an empty string for every button, so only ImageURL
        /// produces an img.
        /// </summary>
        internal string DefaultImageURL
        {
            get
            {
                return this._defaultImageURL;
            }
            set
            {
                this._defaultImageURL = value;
            }
        }
      /// <summary>
      /// Util's sizing helpers also read this. They map the path on the server and load it as a
      /// bitmap, so it has to be a site path to a readable image.
      /// </summary>
      public string ImageURL
        {
            get
            {
                return this._ImageURL;
            }
            set
            {
                this._ImageURL = value;
            }
        }
      string _imageURL = "";
      /// <summary>
      /// Resolves the effective image: the user ImageURL, otherwise the default, which may itself
      /// be blank.
      /// </summary>
      internal string imageURL
      {
          get
          {
              if (ImageURL=="")
              {
                  _imageURL = _defaultImageURL; ;
              }
              else
              {
                  _imageURL = ImageURL;
              }
              return _imageURL;
          }
      }

    /// <summary>
    /// Example: id gt-next-xdoc with the 46 and 48 sizes that imageless buttons get produces an
    /// element styled height:46px and width:48px, since Unit.Pixel prints as a px value. A null
    /// tooltip gives an empty title.
    /// </summary>
    internal String GerHtmlString(PDFViewerSettings _xdocSetting)
        {
            // Display follows this button's own Visible flag. Menubar calls this only for visible
            // buttons, so there it is always block.
            String Visibility = Util.Convert(this._visible);
            String returnstr = null;
            if (imageURL == "")
            {
                returnstr = "<div class='" +id + _xdocSetting.Theme+ "' title='" + this._tooltip + "' id='" +this.id + "'  onclick='return false;' " +
                            "style='height:" + Unit.Pixel(_xdocSetting.ToolBar.ButtonHeight) + ";" +
                            "width:" + Unit.Pixel(_xdocSetting.ToolBar.ButtonWidth) + ";display:" +
                            "" + Visibility + "'>" +
                            "</div>";
            }
            else
            {
                returnstr = "<img alt='' class='" + id + _xdocSetting.Theme + "' src='" +
                this.imageURL + "'" +
                " title='" + this._tooltip + "' id='" +
                this.id + "'  onclick='return false;' " +
                       "style='height:" + Unit.Pixel(_xdocSetting.ToolBar.ButtonHeight) + ";" +
                            "width:" + Unit.Pixel(_xdocSetting.ToolBar.ButtonWidth) + ";display:" + "" + Visibility + "'>";
            }
            return returnstr;
        }

    }

}
