namespace Obretec.PDFOne.Extensions.MVC
{
    /// <summary>
    /// The visibility of a tool.
    /// </summary>
    public enum Visibility
    {
        /// <summary>
        /// Specifies that the tool is always visible.
        /// </summary>
        AlwaysOn,
        /// <summary>
        /// Specifies that the tool is always hidden.
        /// </summary>
        AlwaysOff,
        /// <summary>
        /// Specifies that the visibility of the tool depends on the application.
        /// </summary>
        Auto
    }

    /// <summary>
    /// Defines display position of an item in the viewer.
    /// </summary>
    public enum Position
    {
        ///<summary>
        /// Display item on the top.
        ///</summary>
        Top,
        ///<summary>
        /// Display item on the bottom.
        ///</summary>
        Bottom
    }
}
