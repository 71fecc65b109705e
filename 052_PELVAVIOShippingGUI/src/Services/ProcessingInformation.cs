using System.Collections.Generic;
using PELVAVIO.Shipping.BusinessObjects;

namespace PELVAVIO.Shipping.GUI.Services
{
    /// <summary>
    /// this class provides encapsulation of all the processing done when printing
    /// </summary>
    public class ProcessingInformation
    {
        /// <summary>
        /// the type of processing
        /// </summary>
        public enum ProcessingMethod
        {
            Screen,
            BatchFromHold,
            BatchFromBatchProvider,
            Reprint,
            BatchToFile
        }

        /// <summary>
        /// the type of processing
        /// </summary>
        public ProcessingMethod ProcessType { get; set; }

        /// <summary>
        /// the shipment
        /// </summary>
        public Shipment Shipment { get; set; }

        /// <summary>
        /// the shipment to consolidate to.  if this is non null then the consoldation should happen
        /// </summary>
        public Shipment ShipmentToConsolidateTo { get; set; }

        /// <summary>
        /// print all packages or not
        /// </summary>
        public bool PrintAll { get; set; }     

        /// <summary>
        /// grouping shipment or not
        /// </summary>
        public bool GroupShipment { get; set; }

        /// <summary>
        /// the amount of time to delay
        /// between packages.
        /// this is used during group 
        /// shipping
        /// </summary>
        public int GroupProcessingDelay { get; set; }

        /// <summary>
        /// The group sorting options
        /// </summary>
        public GroupShipSortType GroupSortOptions { get; set; }

        /// <summary>
        /// this is the time out to use
        /// when communicating with the web service
        /// </summary>
        public int? TimeOut { get; set; }

        /// <summary>
        /// this will contain all the
        /// unique ids of the shipments we want to print
        /// should the shipment object be null
        /// then this may also be null 
        /// if the request is coming 
        /// from InterShip
        /// </summary>
        public List<string> UniquePackageIDsToPrint { get; set; }

        /// <summary>
        /// a regular constructor
        /// </summary>
        public ProcessingInformation()
        {
            // A new instance describes an on-screen job that prints every package. Screen and
            // PrintAll true are the defaults, so batch, reprint or partial printing must be set by
            // the caller.
            ProcessType = ProcessingMethod.Screen;
            Shipment = null;
            GroupShipment = false;
            GroupProcessingDelay = 0;
            // Null means no timeout was chosen for this job. Check HasValue before reading the
            // value.
            TimeOut = null;
            GroupSortOptions = GroupShipSortType.None;
            // Starts as an empty list, not null, so callers can add IDs without checking first. A
            // caller may still assign null afterwards.
            UniquePackageIDsToPrint = new List<string>();
            ShipmentToConsolidateTo = null;
            PrintAll = true;
        }

        /// <summary>
        /// a quick check to determine true or false if
        /// consolidation is occurring.
        /// </summary>
        public bool ConsolidationShouldOccur
        {
            get
            {
                // Having a target is not enough. The target must also have a DatabaseID, so a
                // target shipment whose ID is unset turns consolidation off.
                if((ShipmentToConsolidateTo == null)||(ShipmentToConsolidateTo.DatabaseID.HasValue == false))
                    return false;
                return true;
            }
        }

        /// <summary>
        /// cloning this instance
        /// </summary>
        /// <returns></returns>
        public ProcessingInformation CloneObject()
        {
            // The cast assumes DeepCopy returns an object of this same type.
            return (ProcessingInformation)ReflectionCopy.DeepCopy(this);
        }
    }
}
