/*
 * Document or commodity choice whose PELVAVIOConversion code is "D" for Document (15), "N" for
 * Commodities (30) and empty for NONE.
 */
using System.ComponentModel;

namespace PELVAVIO.Shipping.BusinessObjects.Enums
{
    public enum CommodityDocuments
    {
        [PELVAVIOConversion("")]
        [Description("Please Select")] NONE = 0,
        [PELVAVIOConversion("D")]
        [Description("Document Shipment")] Document = 15,
        [PELVAVIOConversion("N")]
        [Description("Commodity Shipment")] Commodities = 30
    }
}
