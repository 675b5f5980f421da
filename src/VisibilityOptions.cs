/*
 * Keeps the toolbar's visibility mode and its two opacities: the hidden state defaults to 0 and
 * the shown state to 1. Render writes the opacities into hidden inputs, and Menubar uses
 * visibility and ShownStateOpacity in the toolbar's inline style.
 */
using System; 
using System.Drawing.Design;
using System.Web.UI.Design; 
using System.Web.UI.WebControls;
using System.Web.UI;
using System.ComponentModel.Design.Serialization;  


namespace Obretec.PDFOne.Extensions.MVC
{
   public class VisibilityOptions 
    {
         private float _hiddenStateOpacity;
         private Visibility _visibility;
         private string _IntenalVisible  = "block";
         private float _shownStateOpacity = 1.0f;
       
        public VisibilityOptions()
        {

        }
       public float HiddenStateOpacity
        {
            get
            {
                return _hiddenStateOpacity;
            }
            set
            {
                _hiddenStateOpacity = value;
            }
        }
        public float ShownStateOpacity
        {
            get
            {
                // Zero is treated as unset and becomes 1, so the shown state cannot be fully
                // transparent.
                if (_shownStateOpacity == 0)
                {
                    _shownStateOpacity = 1;
                }
                return  _shownStateOpacity;
            }
            set
            {
                _shownStateOpacity = value;
            }
        }

        public Visibility Visibility
        {
            get
            {
                return _visibility;
            }
            set
            {
                _visibility = value;
            }
        }

        internal String visibility
        {
            get
            { 

              // AlwaysOff gives none and AlwaysOn gives block. Any other mode, such as Auto,
              // returns the last stored value, which starts as block, so Auto after AlwaysOff
              // keeps none.
              if (_visibility == Visibility.AlwaysOff)
                {
                    _IntenalVisible = "none";
                }
                else if (_visibility == Visibility.AlwaysOn)
            {
                _IntenalVisible = "block";
            }
            
              return _IntenalVisible;
            }

        }
    }
}
