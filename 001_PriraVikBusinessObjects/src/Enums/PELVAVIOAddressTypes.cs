using PriraVik.BusinessObjects.Enums;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Enums
{
    /// <summary>
    /// Values step by 10 from Sender; NONE at 0 is the placeholder.
    /// </summary>
    public enum PELVAVIOAddressTypes
    {
        [Description("Select")]
        NONE = 0,
        [Description("Sender")]
        Sender = 10,
        [Description("Receiver")]
        Receiver = 20,
        [Description("Pickup")]
        Pickup = 30,
        [Description("Delivery")]
        Delivery = 40,
        // Further names that callers use.
        [Description("Select")]
        None = NONE,
        [Description("Select")]
        Unknown = NONE,
        [Description("Receiver")]
        Recipient = Receiver,
        [Description("Sender")]
        Shipper = Sender,
        [Description("Pickup")]
        Origin = Pickup,
        [Description("Delivery")]
        Destination = Delivery,
        ThirdParty = 47,
        [Description("Select")]
        ADD = NONE,
        CollectAndDeliver = 49,
        IMPORT_AGENT = 50,
        // Depot and hub airport addresses, offered by the address lookup (082).
        [Description("Depot")]
        Depot = 51,
        [Description("Hub Airport")]
        HubAirport = 52,
        // The address lookup of 052's commercial invoice: by contact name, without a postcode.
        ContactNameAndNoPostcode = 53,
        // Sender and receiver (052's shipping history lists these as senders).
        Both = 54
    }
}
