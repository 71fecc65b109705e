using System.ComponentModel;
using PriraVik.BusinessObjects.Common;
using PriraVik.ClientInfrastructure.code.Extensions;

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
