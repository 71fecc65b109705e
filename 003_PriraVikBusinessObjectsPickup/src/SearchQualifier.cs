using PriraVik.BusinessObjects.Shipping;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Pickup
{
    /// <summary>
    /// Each Description holds the operator text shown on search screens; Equals is 0 and so the
    /// default.
    /// </summary>
    public enum SearchQualifier
    {
        [Description("=")]
        Equals,
        [Description("Like")]
        Like,
        [Description("≠")]
        NotEqual,
        [Description("Starts With")]
        StartsWith,
        [Description("Ends With")]
        EndsWith,
        // Names the pickups data provider (024) uses for the same comparisons.
        IsEqual = Equals,
        Likes = Like
    }
}
