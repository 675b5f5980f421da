/*
 * Helpers for the viewer. One turns a page identifier into a string without ., =, ? or &, one maps
 * a bool to a CSS display keyword, and the rest measure button images. The sizing pair loads each
 * of the eight buttons' ImageURL as a bitmap through the current HTTP context and returns the
 * largest dimension, counting a button without an image as 40.
 */
using System;
using System.Web;
using System.Drawing;

namespace Obretec.PDFOne.Extensions.MVC
{
    class Util
    {
        /// <summary>
        /// Each of the four characters becomes an underscore, so view.aspx?id=3&amp;p=1 becomes
        /// view_aspx_id_3_p_1.
        /// </summary>
        public static string GetPageUniquePageSource(string PageID)
        {
            string returnstring = PageID.Replace(".", "_");
            returnstring = returnstring.Replace("=", "_");
            returnstring = returnstring.Replace("?", "_");
            returnstring = returnstring.Replace("&", "_");
            return returnstring;
        }
        #region helper function
        /// <summary>
        /// Used for every display style in the toolbar: true gives block, false gives none.
        /// </summary>
        internal static string Convert(bool val)
        {
            string returstr;
            if (val)
            {
                returstr = "block";
            }
            else
            {
                returstr = "none";
            }
            return returstr;
        }

        #endregion

        /// <summary>
        /// Returns the largest of the eight heights, not a mean. Example: images 24 and 64 high,
        /// with six buttons lacking images, give 64. When every image is under 40, the result is
        /// still 40.
        /// </summary>
        internal int getAverageButtonHeight(ToolBar bar)
        {
            int maxvalue =  getBitmapHeight(bar.PrintPage.ImageURL);

            int val2 = getBitmapHeight(bar.SavePage.ImageURL);
             if (maxvalue <val2 )
           {
               maxvalue  = val2;
           }         

             val2 = getBitmapHeight(bar.FirstPage.ImageURL);
             if (maxvalue < val2)
             {
                 maxvalue = val2;
             }

             val2 = getBitmapHeight(bar.PrevPage.ImageURL) ;
             if (maxvalue < val2)
             {
                 maxvalue = val2;
             }

             val2 = getBitmapHeight(bar.NextPage.ImageURL);
             if (maxvalue < val2)
             {
                 maxvalue = val2;
             }

             val2 = getBitmapHeight(bar.LastPage.ImageURL);
             if (maxvalue < val2)
             {
                 maxvalue = val2;
             }

             val2 = getBitmapHeight(bar.ZoomInPage.ImageURL) ;
             if (maxvalue < val2)
             {
                 maxvalue = val2;
             }

             val2 = getBitmapHeight(bar.ZoomOutPage.ImageURL);
             if (maxvalue < val2)
             {
                 maxvalue = val2;
             }

             return maxvalue;
        }

        /// <summary>
        /// Needs HttpContext.Current to map the virtual path. An empty string skips loading and
        /// yields 40.
        /// </summary>
        internal int getBitmapHeight(string str)
        {
            int height = 40;
            if (str != "")
            {
                // The Bitmap constructor throws when the mapped file is missing or is not an
                // image, and that exception reaches Menubar's constructor.
                Bitmap bmp = new Bitmap(HttpContext.Current.Server.MapPath(str));
                height = bmp.Height;
                bmp.Dispose();
            }
            return height;
        }

        internal int getBitmapWidth(string str)
        {
            int width = 40;
            if (str != "")
            {
                Bitmap bmp = new Bitmap(HttpContext.Current.Server.MapPath(str));
               width = bmp.Width;
                bmp.Dispose();
            }
            return width;
        }

        /// <summary>
        /// Uses the same maximum rule as the height helper, applied to widths, counting 40 for each
        /// button without an image.
        /// </summary>
        internal int getAverageButtonWidth(ToolBar bar)
        {
            int maxvalue = getBitmapWidth(bar.PrintPage.ImageURL);

            int val2 = getBitmapWidth(bar.SavePage.ImageURL);
            if (maxvalue < val2)
            {
                maxvalue = val2;
            }

            val2 = getBitmapWidth(bar.FirstPage.ImageURL);
            if (maxvalue < val2)
            {
                maxvalue = val2;
            }

            val2 = getBitmapWidth(bar.PrevPage.ImageURL) ;
            if (maxvalue < val2)
            {
                maxvalue = val2;
            }

            val2 = getBitmapWidth(bar.NextPage.ImageURL);
            if (maxvalue < val2)
            {
                maxvalue = val2;
            }

            val2 = getBitmapWidth(bar.LastPage.ImageURL) ;
            if (maxvalue < val2)
            {
                maxvalue = val2;
            }

            val2 = getBitmapWidth(bar.ZoomInPage.ImageURL) ;
            if (maxvalue < val2)
            {
                maxvalue = val2;
            }

            val2 = getBitmapWidth(bar.ZoomOutPage.ImageURL);
            if (maxvalue < val2)
            {
                maxvalue = val2;
            }

            return maxvalue;
        }
    }
}
