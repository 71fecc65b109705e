/*
 * Document or commodity choice, each with a PELVAVIOConversion code and a Description; NONE is 0
 * with an empty code. TruckTransportDocument has neither attribute, so looking either up on it
 * finds nothing.
 */
using System.ComponentModel;

namespace PELVAVIO.Shipping.BusinessObjects.Enums
{
    public enum CommodityDocuments
    {
        [PELVAVIOConversion("")]
        [Description("Please Select")]
        NONE = 0,
        [PELVAVIOConversion("D")]
        [Description("Document Shipment")]
        Document = 15,
        [PELVAVIOConversion("N")]
        [Description("Commodity Shipment")]
        Commodities = 30,
        // Names 052's screens use.
        TruckTransportDocument = 31
    }
}
