using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping.Enums
{
    /// <summary>
    /// Batch Confirmation Flags
    /// </summary>
    public enum BatchConfirmationFlag
    {
        /// <summary>
        /// YES
        /// </summary>
        [Description( "Yes" )]
        Yes=0 ,
        /// <summary>
        /// NO
        /// </summary>
        [Description( "No" )]
        No=1,
        /// <summary>
        /// Not Set
        /// </summary>
        [Description("Not Set")]
        NotSet =2,
    }
}
