/*
 * Declares an empty internal class named temp with no members.
 */
using System.Web;

namespace Obretec.PDFOne.Extensions.MVC
{
    class temp
    {
    }
}
