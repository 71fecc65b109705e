using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// Complete Transaction payment types.
    /// </summary>
    public enum PaymentTypes
    {
        /// <summary>
        /// NONE
        /// </summary>
        [DropDownDisplay("Select")][Description("None")]
        NONE = 0,


        /// <summary>
        /// Sender has no server code, while Prepaid carries "1". Only Prepaid of these two can be
        /// sent as a server code from this enum.
        /// </summary>
        [DropDownDisplay("Bill Sender")] [Description("Bill Sender")]
        Sender = 1,
        /// <summary>
        /// Pre paid.
        /// </summary>
        [DropDownDisplay("Prepaid")][Description("PrePaid")][FSMSEnumValue("1")]
        Prepaid=2,

        /// <summary>
        /// Collect
        /// </summary>
        [DropDownDisplay("Collect (Not for COD)")][Description("Ground Collect")]
        Collect=3,  //collect

        /// <summary>
        /// Third party
        /// </summary>
        [DropDownDisplay("Bill Third Party")] [Description("Bill Third Party")]
        ThirdParty = 4,  //3rd party

        /// <summary>
        /// Bill Recipient
        /// </summary>
        [DropDownDisplay("Bill Recipient")] [Description("Bill Recipient")]
        BillRecipient = 5,

        /// <summary>
        /// Bill Associated Account
        /// </summary>
        [DropDownDisplay("Bill Associated Account")] [Description("Bill Associated Account")]
        BillAssociatedAccount = 6,

        // Added for the web services labels and return tags (033, 034): marks a return tag's shipment.
        [Description("Return Shipment")]
        ReturnShipment = 7,
        // Names that the shipping SQL provider (027) uses: its account, collect and sender codes.
        [DropDownDisplay("Bill Associated Account")] [Description("Bill Associated Account")]
        ACCT = BillAssociatedAccount,
        [DropDownDisplay("Collect (Not for COD)")][Description("Ground Collect")]
        CollectOnDelivery = Collect,
        [DropDownDisplay("Bill Sender")] [Description("Bill Sender")]
        SenderAccount = Sender,

        // Added for the service availability configuration (031), whose default payment rules offer it.
        [Description("Credit Card")]
        CreditCard = 11,
        // Names that the rates screen (021) uses.
        REG_LTL = 12
    }
}
