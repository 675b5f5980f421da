/*
 * Turns a System.Drawing color into a six-digit uppercase hex string of its red, green and blue
 * bytes, with no leading '#' and no alpha. Callers add the '#' themselves when building CSS.
 */
using System.Drawing;

namespace Obretec.PDFOne.Extensions.MVC
{
    class ColorConverter
    {
        private static char[] hexDigits = {
        '0', '1', '2', '3', '4', '5', '6', '7',
        '8', '9', 'A', 'B', 'C', 'D', 'E', 'F' };
        public ColorConverter()
        {


        }
       public static string ColorToHexString(System.Drawing.Color color)
        {
            byte[] bytes = new byte[3];
            bytes[0] = color.R;
            bytes[1] = color.G;
            bytes[2] = color.B;
            char[] chars = new char[bytes.Length * 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                int b = bytes[i];
                // The high nibble is written first and the low nibble second, so R=255, G=128, B=0
                // gives "FF8000".
                chars[i * 2] = hexDigits[b >> 4];
                chars[i * 2 + 1] = hexDigits[b & 0xF];
            }
            return new string(chars);
        }
    }
}
