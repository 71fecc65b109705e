using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    #region Class Enum SearchQualifier
    /// <summary>
    /// Defines Enumeration SearchQualifier.
    /// </summary>
    /// <remarks>
    /// Contains Enumeration for SearchQualifier.Search Based on Address,account,consigneeContact etc... This Enum can be uses in Several locations.
    /// </remarks>
    public enum SearchQualifier
    {
        #region Repository related attributes,  Member Description
        /// <summary>
        /// Member Description
        /// </summary>
        [Description("=")]
        #endregion Member Description
        Equals = 0,
        #region Repository related attributes,  Member Description
        /// <summary>
        /// Member Description
        /// </summary>
        [Description("Like")]
        #endregion Member Description
        Like,
        #region Repository related attributes,  Member Description
        /// <summary>
        /// Member Description
        /// </summary>
        [Description("≠")]
        #endregion Member Description
        NotEqual,
        #region Repository related attributes,  Member Description
        /// <summary>
        /// Member Description
        /// </summary>
        [Description("Starts With")]
        #endregion Member Description
        StartsWith,
        #region Repository related attributes,  Member Description
        /// <summary>
        /// Member Description
        /// </summary>
        [Description("Ends With")]
        #endregion Member Description
        EndsWith
    }
    #endregion
}
