using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    #region Class Enum SearchType
    /// <summary>
    /// Defines Enumeration SearchType.
    /// </summary>
    /// <remarks>
    /// Contains Enumeration for SearchType. It can be use for many scenarios you need the field a shipment search is based on
    /// </remarks>
    public enum SearchType
    {
        #region Repository related attributes,  Member Description
        /// <summary>
        /// Member Description
        /// </summary>
        [Description("None")]
        #endregion Member Description
        None = 0,
        #region Repository related attributes,  Member Description
        /// <summary>
        /// Member Description
        /// </summary>
        [Description("Tracking No.")]
        #endregion Member Description
        TrackingNumber,
        #region Repository related attributes,  Member Description
        /// <summary>
        /// Member Description
        /// </summary>
        [Description("Shipment ID")]
        #endregion Member Description
        ShipmentID,
        #region Repository related attributes,  Member Description
        /// <summary>
        /// Member Description
        /// </summary>
        [Description("Master Track No.")]
        #endregion Member Description
        MasterTrackingNumber,
        #region Repository related attributes,  Member Description
        /// <summary>
        /// Member Description
        /// </summary>
        [Description("Reference")]
        #endregion Member Description
        Ref,
        #region Repository related attributes,  Member Description
        /// <summary>
        /// Member Description
        /// </summary>
        [Description("Invoice")]
        #endregion Member Description
        Inv,
        #region Repository related attributes,  Member Description
        /// <summary>
        /// Member Description
        /// </summary>
        [Description("PO Number")]
        #endregion Member Description
        PO,
        #region Repository related attributes,  Member Description
        /// <summary>
        /// Member Description
        /// </summary>
        [Description("Company")]
        #endregion Member Description
        Company,
        #region Repository related attributes,  Member Description
        /// <summary>
        /// Member Description
        /// </summary>
        [Description("Contact")]
        #endregion Member Description
        Contact,
        #region Repository related attributes,  Member Description
        /// <summary>
        /// Member Description
        /// </summary>
        [Description("Address 1")]
        #endregion Member Description
        Address1,
        #region Repository related attributes,  Member Description
        /// <summary>
        /// Member Description
        /// </summary>
        [Description("City")]

        #endregion Member Description
        City,
        #region Repository related attributes,  Member Description
        /// <summary>
        /// Member Description
        /// </summary>
        [Description("State")]
        #endregion Member Description
        State,
        #region Repository related attributes,  Member Description
        /// <summary>
        /// Member Description
        /// </summary>
        [Description("Postal Code")]
        #endregion Member Description
        Zip,
        #region Repository related attributes,  Member Description
        /// <summary>
        /// Member Description
        /// </summary>
        [Description("Country/Territory")]
        #endregion Member Description
        Country,
        #region Repository related attributes,  Member Description
        /// <summary>
        /// Member Description
        /// </summary>
        [Description("Account No.")]
        #endregion Member Description
        Account,
        #region Repository related attributes,  Member Description
        /// <summary>
        /// Member Description
        /// </summary>
        [Description("Service")]
        #endregion Member Description
        Service,
        #region Repository related attributes,  Member Description
        /// <summary>
        /// Member Description
        /// </summary>
        [Description("Ship Date")]
        #endregion Member Description
        ShipDate,
        #region Repository related attributes,  Member Description
        /// <summary>
        /// Member Description
        /// </summary>
        [Description("Shipment Status")]
        #endregion Member Description
        Status,
        #region Repository related attributes,  Member Description
        /// <summary>
        /// Member Description
        /// </summary>
        [Description("Process Time")]
        #endregion Member Description
        ProcessTime,
        #region Repository related attributes,  Member Description
        /// <summary>
        /// Member Description
        /// </summary>
        [Description("Shipment Type")]
        #endregion Member Description
        ShipmentType,
        #region Repository related attributes,  Member Description
        /// <summary>
        /// Member Description
        /// </summary>
        [Description("Open Ship ID")]
        #endregion Member Description
        OpenShipIndex,
        #region Repository related attributes,  Member Description
        /// <summary>
        /// Member Description
        /// </summary>
        [Description("User Name")]
        #endregion Member Description
        UserName,
        #region Repository related attributes,  Member Description
        /// <summary>
        /// Member Description
        /// </summary>
        [Description("User ID")]
        #endregion Member Description
        UserID,
        #region Repository related attributes,  Member Description
        /// <summary>
        /// Member Description
        /// </summary>
        [Description("Group ID")]
        #endregion Member Description
        GroupID,
        #region Repository related attributes,  Member Description
        /// <summary>
        /// Member Description
        /// </summary>
        [Description("Shipment Grouping Type")]
        #endregion Member Description
        ShipmentServiceTypeGrouping,
        #region Repository related attributes,  Member Description
        /// <summary>
        /// Member Description
        /// </summary>
        [Description("UniqueID")]
        #endregion Member Description
        UniqueID,
        // Names that the shipping SQL provider (027) uses: its Address case searches the first
        // address line, its TransactionPlatform case the open ship ID; the others stand apart.
        // An alias may be the name a value shows under, so it carries its member's description;
        // the history's search list shows each type's description.
        [Description("Address 1")]
        Address = Address1,
        [Description("Sender ID")]
        SenderID = 27,
        [Description("Service Name")]
        ServiceName = 28,
        [Description("Open Ship ID")]
        TransactionPlatform = OpenShipIndex,
    }
    #endregion
}
