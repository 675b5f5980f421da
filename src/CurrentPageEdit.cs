/*
 * Holds display options for a current-page edit box: font and background colours, a visibility
 * flag and a tooltip. When the colours are left unset, they fall back to black and white.
 */
using System.Drawing;
using System.Web.UI;
using System.Web.UI.WebControls;
namespace Obretec.PDFOne.Extensions.MVC
{
    public class CurrentPageEdit
    {
       
        private bool _Visible = true;
        private Color _FontColor;
        public Color FontColor
        {
            get
            {
                // An unset Color is Color.Empty, whose Name is "0", and any colour with ARGB value
                // zero reports the same Name. In that case the getter stores black in the field,
                // so later reads return it directly.
                if (this._FontColor.Name == "0")
                {
                    this._FontColor = Color.Black;
                }
                return this._FontColor;
            }
            set
            {
                this._FontColor = value;
            }
        }

        private Color _BackgroundColor;
        private string _Tooltip = "Page Number";
        public Color BackgroundColor
        {
            get
            {
                // Same fallback as FontColor, but it stores white when the Name is "0".
                if (this._BackgroundColor.Name == "0")
                {
                    this._BackgroundColor = Color.White;
                }
                return this._BackgroundColor;
            }
            set
            {
                this._BackgroundColor = value;
            }
        }

        public bool Visible
        {
            get
            {
                return _Visible;
            }
            set
            {
                _Visible = value;
            }
        }

        public string Tooltip
        {
            get
            {
                return _Tooltip;
            }
            set
            {
                _Tooltip = value;
            }
        }

    }
}
