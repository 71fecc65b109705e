using System.Collections.Generic;
using PELVAVIO.Shipping.BusinessObjects;
using System;

namespace PELVAVIO.Shipping.GUI.Services
{
    public class ProcessingInformation
    {
        public enum ProcessingMethod
        {
            // Single shipment, on the screen in shipping mode
            Screen,

            // Taking the Shipments off Hold
            BatchFromHold,

            // Today's shipments from the BatchProvider
            BatchFromBatchProvider,

            // Reprint of existing Shipment from Reprint Mode on the Screen 
            Reprint
        }

        /// <summary>
        /// Indicates how the shipments should be processed, as a Single shipment from the GUI or for multiple shipments in a batch
        /// </summary>
        public ProcessingMethod ProcessType { get; set; }

        /// <summary>
        /// The shipment associated with this processing request
        /// Used for One Screen usage
        /// </summary>
        public Shipment Shipment { get; set; }

        /// <summary>
        /// If we are consolidating shipment, this is the other shipment that we will consolidate with
        /// </summary>
        public Shipment ShipmentToConsolidateTo { get; set; }

        public bool PrintAll { get; set; }

        /// <summary>
        /// Whether or not shipment grouping should occur.  If true, we group all shipments together into one
        /// </summary>
        public bool GroupShipment { get; set; }

        public GroupShipSortType GroupSortOptions { get; set; }

        /// <summary>
        /// Number of minutes to wait before timing out for each shipment
        /// </summary>
        public int? TimeOut { get; set; }
        
        public List<string> UniquePackageIDsToPrint { get; set; }

        /// <summary>
        /// Defaults describe a single on-screen shipment that prints everything, groups nothing,
        /// sorts by priority and has no timeout.
        /// </summary>
        public ProcessingInformation()
        {
            ProcessType = ProcessingMethod.Screen;
            Shipment = null;
            GroupShipment = false;
            TimeOut = null;
            GroupSortOptions = GroupShipSortType.Priority;
            // Starts as an empty list rather than null, so callers can add package IDs without
            // checking.
            UniquePackageIDsToPrint = new List<string>();
            ShipmentToConsolidateTo = null;
            PrintAll = true;
        }

        public bool ConsolidationShouldOccur
        {
            get
            {
                // Consolidation needs a target that already has a database ID; a null target or
                // one with no ID means no consolidation.
                if ((ShipmentToConsolidateTo == null) || (ShipmentToConsolidateTo.DatabaseID.HasValue == false))
                    return false;

                return true; 
            }
        }
        
        public ProcessingInformation CloneObject()
        {
            // The copy goes through ReflectionCopy, so it must be cast back; a caller can change
            // the clone without touching this request.
            return (ProcessingInformation)PELVAVIO.Shipping.BusinessObjects.ReflectionCopy.DeepCopy(this);
        }
    }
}
