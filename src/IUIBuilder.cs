/*
 * Contract for a component that returns its user interface as one string.
 */
namespace Obretec.PDFOne.Extensions.MVC
{
    interface IUIBuilder
    {
        string GetUIString();
    }
}
