using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping.Enums
{
    /// <summary>
    /// HoldFileStatus
    /// </summary>
    public enum HoldFileStatus
    {
        /// <summary>
        /// The all
        /// </summary>
        [Description( "All" )]
        All = 0,
        /// <summary>
        /// The active
        /// </summary>
        [Description( "Active" )]
        Active = 1,
        /// <summary>
        /// The pending
        /// </summary>
        [Description( "Pending" )]
        Pending = 2,
        /// <summary>
        /// The denied
        /// </summary>
        [Description( "Denied" )]
        Denied = 3,
        /// <summary>
        /// The approved
        /// </summary>
        [Description( "Approved" )]
        Approved = 4,
        /// <summary>
        /// The error
        /// </summary>
        [Description( "Error" )]
        Error = 5,
    }
}
