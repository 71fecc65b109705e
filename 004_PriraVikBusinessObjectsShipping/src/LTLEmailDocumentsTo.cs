using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// enumeration for LTL Email Document To value.
    /// </summary>
    public enum LTLEmailDocumentsTo
    {
        /// <summary>
        /// Value for none.
        /// </summary>
        [DropDownDisplay("Select Recipient")][Description("None")]
        NONE = 0,

        /// <summary>
        /// value for Shipper.
        /// </summary>
        [FSMSEnumValue("1")][DropDownDisplay("1- Shipper")][Description("Shipper")]
        Shipper = 1,

        /// <summary>
        /// Value for Consignee.
        /// </summary>
        [FSMSEnumValue("2")][Description("Consignee")][DropDownDisplay("2 - Consignee")]
        Consignee = 2,

        /// <summary>
        /// Value for Third Party.
        /// </summary>
        [FSMSEnumValue("3")][DropDownDisplay("3 - Third Party")][Description("Third Party")]
        ThirdParty = 3,

        /// <summary>
        /// Value for Other.
        /// </summary>
        [FSMSEnumValue("4")][DropDownDisplay("4 - Other")][Description("Other")]
        Other = 4,

        /// <summary>
        /// Value for Broker.
        /// </summary>
        [FSMSEnumValue("5")][DropDownDisplay("5 - Broker")][Description("Broker")]
        Broker = 5
    }
}
