/*
 * Holds the settings for the toolbar's page indicator: the editable current-page box and the
 * page-count label. PageNumber creates each part on first access and keeps it, so changes made
 * through the property persist. Menubar reads both parts when building the toolbar.
 */
using System.Drawing.Design;
using System.Web.UI.Design; 
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Drawing;
using System.ComponentModel.Design.Serialization;  


namespace Obretec.PDFOne.Extensions.MVC
{
  public class PageCountLabel
  {  
       private bool _Visible = true;
       private System.Drawing.Color _FontColor;
       public  System.Drawing.Color FontColor
       {
           get
           {
               // An unset Color reports the name "0". The first read replaces it with Black, so
               // ColorTranslator.ToHtml gets a real color.
               if (_FontColor.Name == "0")
               {                   
                   _FontColor  = System.Drawing.Color.Black;
               }
               return _FontColor;
           }
           set
           {
               _FontColor = value;
           }
       }
    
      /// <summary>
      /// Defaults to true. When false, Menubar still writes the label but with display:none.
      /// </summary>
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
     /// <summary>
     /// %d marks where the page total goes.
     /// </summary>
     private string _Format = " / %d ";

      public string Format
      {
          get
          {
              return _Format;
          }
          set
          {
              _Format = value;
          }
      }
  
}
  public class PageNumber
{
    private CurrentPageEdit _CurrentPageEdit;
    public CurrentPageEdit CurrentPageEdit
    {
        get
        {
            if (_CurrentPageEdit == null)
            {
                _CurrentPageEdit = new CurrentPageEdit();
            }
            return _CurrentPageEdit;
        }
    }
    private PageCountLabel _PageCountLabel;
  public PageCountLabel PageCountLabel
    {
        get
        {
            if (_PageCountLabel == null)
            {
                _PageCountLabel = new PageCountLabel();
            }
            return _PageCountLabel; 
        }
    }
}  

}
