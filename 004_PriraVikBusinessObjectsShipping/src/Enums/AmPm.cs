using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping.Enums
{
    /// <summary>
    /// AmPm
    /// </summary>
    public enum AmPm
    {
        /// <summary>
        /// AM
        /// </summary>
        [Description( "AM" )]
        AM,
        /// <summary>
        /// The p m
        /// </summary>
        [Description("PM")]
        PM
    }
}
