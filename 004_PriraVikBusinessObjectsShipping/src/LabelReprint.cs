using System;
using System.ComponentModel;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// A request to print a shipped package's label again, from the carrier or from the saved
    /// label file, on the given printers.
    /// </summary>
    [Serializable]
    public class LabelReprint
    {
        [Description("Tracking Number")]
        public string TrackingNumber { get; set; }

        [Description("Account Number")]
        public string AccountNumber { get; set; }

        [Description("Ship Date")]
        public DateTime ShipDate { get; set; }

        [Description("Reprint From File")]
        public bool ReprintFromFile { get; set; }

        [Description("NOTIMPORTABLE")]
        public Printer Printers { get; set; }

        public LabelReprint()
        {
            TrackingNumber = "";
            AccountNumber = "";
            ShipDate = DateTime.Today;
            Printers = new Printer();
        }
    }
}
