using PriraVik.Client.Infrastructure.Utilities;
using System.Resources;

namespace PriraVik.Desktop.Rating.Batches
{
    /// <summary>
    /// Batch status type
    /// </summary>
    public enum Status
    {
        /// <summary>
        /// Erroneous records
        /// </summary>
        [System.ComponentModel.Description("Error")]
        Error,
        /// <summary>
        /// Records that have been processed 
        /// </summary>
        [System.ComponentModel.Description("Rated")]
        Rated,
        /// <summary>
        /// Records that included in a batch but not processed yet
        /// </summary>
        [System.ComponentModel.Description("Not Rated")]
        Not_Rated,
    }

}
