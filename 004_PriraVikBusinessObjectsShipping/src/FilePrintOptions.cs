using System;
using System.Collections.Generic;

namespace PriraVik.BusinessObjects.Shipping
{
    /// <summary>
    /// What to print from the label files a shipping server wrote: the files, how many copies,
    /// the shipment and reply they belong to, and whether to confirm the shipment afterwards.
    /// </summary>
    public class FilePrintOptions
    {
        public List<string> Filenames { get; set; }
        public int NumberOfCopies { get; set; }
        public Shipment Shipment { get; set; }
        public ShipmentReply Reply { get; set; }
        public DateTime ShipDate { get; set; }
        public bool Reprint { get; set; }
        public bool LANNEVELEnabled { get; set; }
        public bool ConfirmAfterShip { get; set; }
        public bool ConfirmShipment { get; set; }

        public FilePrintOptions()
        {
            Filenames = new List<string>();
            NumberOfCopies = 1;
            ShipDate = DateTime.Today;
        }
    }
}
