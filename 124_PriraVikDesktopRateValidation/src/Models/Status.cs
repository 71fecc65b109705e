using System.ComponentModel;

namespace PriraVik.Desktop.RateValidation.Models
{
    /// <summary>
    /// Values are implicit (0, 1, 2), so reordering the members changes their numbers.
    /// </summary>
    public enum Status
    {
        [Description("Error")]
        Error,

        [Description("Rated")]
        Rated,

        [Description("Not Rated")]
        Not_Rated
    }
}
