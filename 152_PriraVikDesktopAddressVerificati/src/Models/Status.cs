/*
 * Three processing results for a batch record, each carrying a Description attribute with its
 * display text.
 */
using System.ComponentModel;

namespace PriraVik.Desktop.AddressVerification.Batch.Models
{
    /// <summary>
    /// status the batch processed
    /// </summary>
    public enum Status
    {
        [Description("Error")]
        Error,
        [Description("Checked")]
        Checked,
        [Description("Not Checked")]
        Not_Checked
    };
}
