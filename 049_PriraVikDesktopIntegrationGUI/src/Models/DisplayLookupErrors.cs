using PriraVik.Desktop.Integration.GUI.Models;

namespace PriraVik.Desktop.Integration.GUI.Models
{
    /// <summary>
    /// Determines whether a lookup with errors should be displayed as an error or as no results
    /// </summary>
    public class DisplayLookupErrors : IDisplayLookupErrors
    {
        /// <summary>
        /// Set to true to display an error.
        /// Set to false to display result as no results
        /// </summary>
        public bool DisplayErrors { get; set; }
        /// <summary>
        /// Errors are displayed by default. A lookup result is shown as empty only after
        /// DisplayErrors is set to false.
        /// </summary>
        public DisplayLookupErrors()
        {
            DisplayErrors = true;
        }
    }
}
