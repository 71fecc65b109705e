using System.ComponentModel;

namespace PriraVik.BusinessObjects.Enums
{
    /// <summary>
    /// NONE is 6, not 0, and shows "All References"; a default value means Department.
    /// </summary>
    public enum ReferenceType
    {
        [Description("Department Name")]
        Department = 0,
        [Description("Reference")]
        Reference = 1,
        [Description("Invoice Number")]
        InvoiceNumber = 2,
        [Description("PO Number")]
        PONumber = 3,
        [Description("RMA Number")]
        RMANumber = 4,
        [Description("Shipment ID")]
        ShipmentID = 5,
        [Description("All References")]
        NONE = 6,
        // Further names that callers use.
        None = 7,
        All = 8,
        App = 9,
        Incident = 10,
        PO = 11,
        Receipt = 12,
        Routing = 13,
        UN = 14,
        A0 = 15
    }
}
