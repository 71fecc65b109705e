/*
 * Reference fields with display text, where NONE at 6 displays as "All References"; the default
 * value 0 is Department, not NONE.
 */
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Enums
{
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
        [Description("All References")]
        None = NONE,
        [Description("All References")]
        All = NONE,
        [Description("Department Name")]
        App = Department,
        /// <summary>
        /// Aliases share base values, so Incident is 2 and displays as "Invoice Number", and UN is
        /// 5, shown as "Shipment ID".
        /// </summary>
        [Description("Invoice Number")]
        Incident = InvoiceNumber,
        [Description("PO Number")]
        PO = PONumber,
        [Description("Reference")]
        Receipt = Reference,
        [Description("RMA Number")]
        Routing = RMANumber,
        [Description("Shipment ID")]
        UN = ShipmentID,
        /// <summary>
        /// A0 has its own value 15 and no Description.
        /// </summary>
        A0 = 15
    }
}
