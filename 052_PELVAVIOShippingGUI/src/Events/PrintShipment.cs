/*
 * Prism event whose payload names a shipping view by UniqueID and carries a shipment, a list of
 * package IDs and a Proceed flag.
 */
using Microsoft.Practices.Prism.Events;
using System.Collections.Generic;
using PELVAVIO.Shipping.BusinessObjects;

namespace PELVAVIO.Shipping.GUI.Events
{
    public class PrintShipment : CompositePresentationEvent<PrintShipmentSelectionPayload>
    {
    }

    // ----------------------------------------------------

    public class PrintShipmentSelectionPayload
    {
        /// <summary>
        /// UniqueID starts empty rather than null and PackageIDsToPrint starts as an empty list, so
        /// subscribers can read both without null checks. Shipment starts null and Proceed starts
        /// false.
        /// </summary>
        public PrintShipmentSelectionPayload()
        {
            UniqueID                    = "";         // default
            Proceed                     = false;
            PackageIDsToPrint           = new List<string>();
            Shipment                    = null;
        }

        public string                   UniqueID            { get; set; }
        public bool                     Proceed             { get; set; }        
        public List<string>             PackageIDsToPrint   { get; set; }
        public Shipment                 Shipment            { get; set; }
    }
}
