/*
 * Offers overridable hooks around shipment, hold file, address book, IPD, close and LANNEVEL
 * package operations. The constructor creates a ShippingScreen, a LANNEVELShippingScreen, a
 * ReturnsScreen and a HoldFile, all sharing the given event aggregator, container and logger.
 * Every hook is virtual with an empty body, so a subclass overrides only what it needs. Each
 * Before hook takes a bool by ref, and most take their data by ref too, so an override can alter
 * the data and set the flag. After hooks receive the outcome. A few concrete methods publish Prism
 * events or pull objects through IShippingIntegrationInteractions.
 */
using System;

using Microsoft.Practices.Prism.Events;
using Unity;

using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.BusinessObjects.Shipping.Events;
using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Integration;
using PriraVik.Client.Infrastructure.Services;

namespace PriraVik.Shipping.Integration
{
    public class ShippingIntegrationBase : IntegrationBase, IShippingIntegration
    {
        public ShippingScreen ShippingScreen { get; private set; }

        public ReturnsScreen ReturnScreen { get; private set; }

        public LANNEVELShippingScreen ShippingLANNEVELScreen { get; private set; }

        /// <summary>
        /// Unlike the screen properties, HoldFile has a public setter, so it can be replaced after
        /// construction.
        /// </summary>
        public HoldFile HoldFile { get; set; }

        public ShippingIntegrationBase(
             IEventAggregator eventaggregator,
                        IUnityContainer container,
                        ILogger logger,
               IUserSecurityPermissions securityRegistry)
:base(eventaggregator,container,logger,securityRegistry)
        {
            // All four helpers share the same three services passed in here.
            ShippingScreen = new ShippingScreen(eventaggregator, container, logger);
            ShippingLANNEVELScreen = new LANNEVELShippingScreen(eventaggregator, container, logger);
            ReturnScreen = new ReturnsScreen(eventaggregator, container, logger);
            HoldFile = new HoldFile(eventaggregator, container, logger);
        }

        #region screen updates
        /// <summary>
        /// The empty base body leaves both the shipment and proceed as the caller set them. This is
        /// true of every Before hook unless it is overridden.
        /// </summary>
        public virtual void BeforeEditStatusHoldFile(ref HoldFileShipment shipment, ref bool proceed)
        {
        }

        public virtual void AfterEditStatusHoldFile(HoldFileShipment shipment)
        {
        }

        public virtual void BeforeDeleteHoldFile(ref HoldFileShipment shipment, ref bool proceed)
        {
        }

        /// <summary>
        /// Unlike most After hooks, this one takes its argument by ref, so an override can replace
        /// the caller's reference.
        /// </summary>
        public virtual void AfterDeleteHoldFile(ref HoldFileShipment shipment)
        {
        }

        public virtual void BeforeDuplicateHoldFile(ref Shipment shipment, ref bool proceed)
        {
        }

        public virtual void AfterDuplicateHoldFile(ref Shipment shipment)
        {
        }

        public virtual void BeforeProcessHoldFile(ref HoldFileShipment shipment, ref bool proceed)
        {
        }

        /// <summary>
        /// Receives a plain Shipment, whereas BeforeProcessHoldFile received a HoldFileShipment.
        /// </summary>
        public virtual void AfterProcessHoldFile(Shipment shipment)
        {
        }

        public virtual void BeforeSentToHoldFile(ref Shipment shipment, ref bool proceed)
        {
        }

        public virtual void AfterSentToHoldFile(Shipment shipment)
        {
        }

        public virtual void BeforeShipmentTakenFromScreen(ref Shipment shipment, ref bool proceed)
        {
        }

        public virtual void BeforeReturnShipmentTakenFromScreen(ref Shipment shipment, ref bool proceed)
        {
        }

        public virtual void BeforeBatch(ref Shipment shipment, ref bool proceed)
        {
        }

        public virtual void AfterBatch(Shipment shipment, ShipmentReply reply)
        {
        }

        public virtual void BeforeCreateReturnShipment(ref Shipment shipment, ref bool proceed)
        {
        }

        public virtual void AfterCreateReturnShipment(Shipment shipment, ShipmentReply reply)
        {
        }

        public virtual void BeforeAddressBookSendToReturnsScreen(ref AddressBookItem item, ref bool sendToScreen)
        {
        }

        public virtual void AfterAddressBookSendToReturnsScreen(ref AddressBookItem item)
        {
        }

        /// <summary>
        /// The shipment is named only by strings passed by value. An override can cancel through
        /// proceed but cannot change which shipment is deleted.
        /// </summary>
        public virtual void BeforeDeleteShipment(string masterTrackingNumber, string openShipID,
            bool confirmedShipment, ref bool proceed)
        {
        }

        public virtual void AfterDeleteShipment(string masterTrackingNumber, string openShipID,
            bool confirmedShipment)
        {
        }

        public virtual void BeforeDeletePackage(string trackingNumber, string masterTrackingNumber, string openShipID,
            bool confirmedPackage, ref bool proceed)
        {
        }

        public virtual void AfterDeletePackage(string trackingNumber, string masterTrackingNumber, string openShipID,
            bool confirmedPackage)
        {
        }

        public virtual void BeforeIPDDelete(ref IPD ipd, ref bool proceed)
        {
        }

        public virtual void AfterIPDDelete(IPD ipd)
        {
        }

        public virtual void BeforeIPDCreate(ref IPD ipd, ref bool proceed)
        {
        }

        public virtual void AfterIPDCreate(IPDReply ipd)
        {
        }

        public virtual void BeforeIPDConfirm(ref IPD ipd, ref bool proceed)
        {
        }

        public virtual void AfterIPDConfirm(IPDReply ipd)
        {
        }

        public virtual void BeforeClose(ref CloseRequest close, ref bool proceed)
        {
        }

        public virtual void AfterClose(CloseRequest request, CloseReply reply)
        {
        }

        public virtual void BeforeAddressBookSendToScreen(ref AddressBookItem item, ref bool sendToScreen)
        {
        }

        public virtual void AfterAddressBookSendToScreen(ref AddressBookItem item)
        {
        }

        public virtual void BeforeCreateShipment(ref Shipment shipment, ref bool proceed)
        {
        }

        public virtual void AfterCreateShipment(Shipment shipment, ShipmentReply reply)
        {
        }

        public virtual void BeforeAddressBookInsert(ref AddressBookItem item, ref bool proceed)
        {
        }

        public virtual void BeforeAddressBookUpdate(ref AddressBookItem item, ref bool proceed)
        {
        }

        public virtual void AfterAddressBookInsert(AddressBookItem item)
        {
        }

        public virtual void AfterAddressBookUpdate(AddressBookItem item)
        {
        }

        /// <summary>
        /// clearScreen acts as the proceed flag; screenName is passed by value.
        /// </summary>
        public virtual void BeforeClearScreen(string screenName, ref bool clearScreen)
        {
        }

        public virtual void AfterClearShipScreen(string screenName)
        {
        }

        /// <summary>
        /// Both the proposed ID and setNewShipmentID are by ref, so an override can substitute its
        /// own ID or clear the flag.
        /// </summary>
        public virtual void BeforeShipmentUniqueIDGeneration(ref String newShipmentID, ref bool setNewShipmentID)
        {
        }

        public virtual void AfterShipmentUniqueIDGeneration(string newShipmentID)
        {
        }

        public virtual void BeforeAddressVerification(ref Address address, ref bool proceed)
        {
        }

        public virtual void AfterAddressVerification(Address address)
        {
        }

        /// <summary>
        /// Package is fully qualified because, inside this namespace, the bare name means
        /// PriraVik.Shipping.Integration.Package, the type the LANNEVEL hooks use.
        /// </summary>
        public virtual void BeforeAddPackageToShipment(ref Shipment shipment, ref PriraVik.BusinessObjects.Shipping.Package package, ref bool Proceed)
        {
        }

        /// <summary>
        /// packageIndex defaults to null, so overrides must handle calls that pass no index.
        /// </summary>
        public virtual void AfterAddPackageToShipment(Shipment shipment, ShipmentReply reply, int? packageIndex = null)
        {
        }

        public virtual void BeforeConfirmShipment(ref Shipment shipment, ref bool proceed)
        {
        }

        public virtual void AfterConfirmShipment(Shipment shipment, ShipmentReply reply)
        {
        }

        /// <summary>
        /// This method can be used by the Integrating application to kick off the Address Check validation.
        /// </summary>
        /// <param name="screenName">Screen name that is the address should be validated.</param>
        public void AddressChecker_ValidateScreenAddress(string screenName)
        {
            // Publishes the screen name exactly as given, with no check on it.
            EventAggregator.GetEvent<AddressVerificationCheckScreenEvent>().Publish(screenName);
        }

        #endregion screen updates

        #region LANNEVEL screen updates
        /// <summary>
        /// Package here is this namespace's Package, not the business-object type in
        /// BeforeAddPackageToShipment.
        /// </summary>
        public virtual void BeforeAddLANNEVELPackage(ref Package package, ref bool proceed)
        {
        }

        public virtual void AfterAddLANNEVELPackage(Package package)
        {
        }

        /// <summary>
        /// The Before hook receives an index, but the LANNEVEL hooks before it do not.
        /// </summary>
        public virtual void BeforeEditLANNEVELPackageComplete(int packageIndex, ref Package package, ref bool proceed)
        {
        }

        public virtual void AfterEditLANNEVELPackage(int packageIndex, Package package)
        {
        }

        public virtual void BeforeEditLANNEVELPackage(ref Package package, ref bool proceed)
        {
        }

        public virtual void BeforeDeleteLANNEVELPackage(ref Package package, ref bool proceed)
        {
        }

        public virtual void AfterDeleteLANNEVELPackage(Package package)
        {
        }

        public virtual void BeforePrintAsYouGoLANNEVELAddPackage(ref Package package, ref bool proceed)
        {
        }

        #endregion

        #region HOLD FILE

        public virtual void BeforeImportShipmentToHold(ref Shipment item, ref bool proceed)
        {
        }

        #endregion


        /// <summary>
        /// Delegates to the container's IShippingIntegrationInteractions. With the
        /// ShippingIntegrationInteractions class, the result is null when no handler is subscribed.
        /// Callers must check the result and cast it to the type objectType asks for.
        /// </summary>
        public object GetShippingObject(GetShippingObjectTypes objectType)
        {
            IShippingIntegrationInteractions interactions = Container.Resolve<IShippingIntegrationInteractions>();

            // Only a null resolution is checked; exceptions thrown by Resolve itself pass through
            // unwrapped.
            if (interactions == null)
                throw new Exception("Shipping Integration Interaction Service could not be resolved.");

            return interactions.GetShippingObject(objectType);
        }

        /// <summary>
        /// Activates the shipping integration field on the ship screen.
        /// </summary>
        public void ActivateShippingIntegrationField()
        {
            // The payload is fixed to "Ship", unlike AddressChecker_ValidateScreenAddress, where
            // the caller picks the screen.
            EventAggregator.GetEvent<ActivateShippingIntegrationFieldEvent>().Publish("Ship");
        }
    }
}
