/*
 * Holds the size and border settings shared by the viewer settings types, plus an identifier
 * created on demand. Border width and border style fall back to defaults on first read when they
 * were never set. The identifier is generated lazily and can be replaced by callers.
 */
using System;
using System.Drawing.Design;
using System.Drawing;
using System.Web.UI.WebControls;

namespace Obretec.PDFOne.Extensions.MVC
{
    public abstract class PDFSetting
    {
        string m_UniqueID = string.Empty;
        Unit borderwidth;
        string borderstyle = string.Empty;
        System.Drawing.Color borderColor;
        BorderStyle _BorderStyle;
        public virtual Unit Height
        {
            get;
            set;
        }
        public virtual Unit Width
        {
            get;
            set;
        }
        /// <summary>
        /// Generated from a new GUID the first time it is read while empty; assigning an empty
        /// string makes the next read generate a fresh value.
        /// </summary>
        internal string MyUniqueID
        {
            get
            {
                if (m_UniqueID == string.Empty)
                {
                    System.Guid objGuid = System.Guid.NewGuid();
                    m_UniqueID = objGuid.ToString();
                }
                return m_UniqueID;
            }
            set { m_UniqueID = value; }
        }

        /// <summary>
        /// Gets or sets the border color
        /// </summary>
        public Color BorderColor
        {
            get { return borderColor; }
            set { borderColor = value; }
        }

        /// <summary>
        /// Gets or sets the border width
        /// </summary>
        /// <remarks>
        /// The default value is 1px.
        /// </remarks>
        public Unit BorderWidth
        {
            get
            {
                // An unset width is replaced by a unitless parse of "1", which Unit treats as 1
                // pixel, and the result is kept for later reads.
                if (borderwidth.IsEmpty)
                    borderwidth = Unit.Parse("1");
                return borderwidth;
            }
            set { borderwidth = value; }
        }

        /// <summary>
        /// Gets or sets the border style
        /// </summary>
        public BorderStyle BorderStyle
        {
            get
            {
                // borderstyle records whether the setter ran, so an unset style reads as Solid
                // while any assigned value, NotSet included, is returned as set.
                if (borderstyle == string.Empty)
                {
                    _BorderStyle = BorderStyle.Solid;
                }
                return _BorderStyle;
            }
            set
            {
                _BorderStyle = value;
                borderstyle = value.ToString();
            }
        }
    }
}
