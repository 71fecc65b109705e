/*
 * Declares the Prism pub/sub event types the shipping module uses to pass data between view
 * models, along with the payload classes some of them carry. Each event class only fixes its
 * payload type by deriving from CompositePresentationEvent<T>. Publishers and subscribers reach
 * the shared instance through IEventAggregator.GetEvent<T>(). The payload classes set their fields
 * in their constructors so subscribers start from known values.
 */
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects.Shipping;
using System.Collections.Generic;
using PriraVik.Desktop.Shipping.Models;
using PriraVik.BusinessObjects;

namespace PriraVik.Desktop.Shipping
{
    #region Non PriraVik Events
    public class ShipmentCompleteUpdateAddressEvent : CompositePresentationEvent<string> { };
    public class ReloadIPDList : CompositePresentationEvent<string> { };
    #endregion

    #region PriraVik Events
    /// <summary>
    /// Raised with an LANNEVELFormEventArgs whose flags tell the subscriber which multi-piece action was
    /// requested.
    /// </summary>
    public class ProcessLANNEVELEvent : CompositePresentationEvent<LANNEVELFormEventArgs> { };
    public class PrintAsYouGoNotificationEvent : CompositePresentationEvent<bool> { };
    public class PackageProcessedEvent : CompositePresentationEvent<PackageProcessed> { };
    public class SendAddressToShipEvent : CompositePresentationEvent<AddressBookItem> { };
    public class SendAddressToReturnsEvent : CompositePresentationEvent<AddressBookItem> { }
    public class UpdateBrokerSelect : CompositePresentationEvent<BSO> { };
    public class AddBrokerToDatabase : CompositePresentationEvent<BSO> { };
    public class UpdateBorkerEmail : CompositePresentationEvent<string> { }

    /// <summary>
    /// Both address events take an object payload, so subscribers must cast it to whatever type the
    /// publisher sends.
    /// </summary>
    public class UpdateLTLBillingAddressEvent : CompositePresentationEvent<object> { }
    public class UpdateLTLShippingAddressEvent : CompositePresentationEvent<object> { }

    /// <summary>
    /// Payload for PackageProcessedEvent: TrackingNumber and ShipmentID start as empty strings and
    /// PackageData as null, but PackageID is never assigned, so it starts null rather than empty.
    /// </summary>
    public class PackageProcessed
    {
        public PackageProcessed()
        {
            TrackingNumber = "";
            ShipmentID = "";
            PackageData = null;
        }
        public string TrackingNumber { get; set; }
        public string ShipmentID { get; set; }
        public string PackageID { get; set; }
        public object PackageData { get; set; }
    }

    public class UpdatePackageHandlingCharges : CompositePresentationEvent<HandlingCharge> { }
    public class UpdateShipmentHandlingCharges : CompositePresentationEvent<HandlingCharge> { }

    public class PackageFailedEvent : CompositePresentationEvent<PackageFailed> { };
    /// <summary>
    /// Payload for PackageFailedEvent, which has the same shape as PackageProcessed but no tracking
    /// number; ShipmentID starts empty, while PackageID and PackageData start null.
    /// </summary>
    public class PackageFailed
    {
        public PackageFailed()
        {
            ShipmentID = "";
            PackageData = null;
        }
        public string ShipmentID { get; set; }
        public string PackageID { get; set; }
        public object PackageData { get; set; }
    }

    /// <summary>
    /// Every flag defaults to false, LabelType to SingleShot and Packages to a new empty list. A
    /// publisher therefore only sets the flags for the action it wants and can add packages without
    /// a null check.
    /// </summary>
    public class LANNEVELFormEventArgs
    {
        public LANNEVELFormEventArgs()
        {
            LabelType = PrintType.SingleShot;
            ShipmentComplete = false;
            AddPackagesDontShip = false;
            Ship = false;
            AddPackage = false;
            PrintAsYouGo = false;
            ConfirmPAYG = false;
            Packages = new List<LANNEVELPackage>();
            Return = false;
        }
        public PrintType LabelType { get; set; }
        public bool ShipmentComplete { get; set; }
        public bool Ship { get; set; }
        public bool AddPackage { get; set; }
        public bool PrintAsYouGo { get; set; }
        public bool ConfirmPAYG { get; set; }
        public bool AddPackagesDontShip { get; set; }
        public List<LANNEVELPackage> Packages { get; set; }
        public bool Return { get; set; }
    }
    #endregion
}
