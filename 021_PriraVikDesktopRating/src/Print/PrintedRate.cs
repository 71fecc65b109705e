using System.ComponentModel;

namespace PriraVik.Desktop.Rating.Print
{
    /// <summary>
    /// Enum for the print rate type
    /// </summary>
    public enum PrintedRate
    {
        // Fields
        [Description("List Rate")]
        List = 0,

        /// <summary>
        /// The Description text is what is shown, and the numeric values are fixed.
        /// </summary>
        [Description("Net Rate")]
        Net = 1,

        [Description("One Rate")]
        OneRate = 2
    }
}
