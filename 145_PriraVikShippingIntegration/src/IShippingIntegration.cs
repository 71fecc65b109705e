using PriraVik.BusinessObjects;
using PriraVik.BusinessObjects.Shipping;
using PriraVik.Client.Infrastructure.Integration;

namespace PriraVik.Shipping.Integration
{
    /// <summary>
    /// Defines the methods that are to be implemented by each third party developer if(s)he wants to 
    /// integrate themselves with Station Manager using this interface
    /// </summary>
    public interface IShippingIntegration : IIntegration
    {
        #region IPD Module
        /// <summary>
        /// Defines an on event before an ipd is deleted
        /// </summary>
        /// <param name="ipd">the ipd which is to be deleted</param>
        void BeforeIPDDelete(ref IPD ipd, ref bool proceed);
        
        /// <summary>
        /// Defines an event occuring after the ipd has been deleted
        /// </summary>
        /// <param name="ipd">the ipd which has been deleted</param>
        void AfterIPDDelete(IPD ipd);

        /// <summary>
        /// Defines an event occuring before an ipd record has been confirmed
        /// </summary>
        /// <param name="ipd">Reply information is passed in <paramref name="ipd"/>. Return the modified value of <paramref name="ipd"/> which should be used in Station Manager</param>
        /// <param name="proceed">Return true or false to cancel this operation</param>
        void BeforeIPDConfirm(ref IPD ipd, ref bool proceed);

        /// <summary>
        /// Defines an event occuring after the ipd
        /// </summary>
        /// <param name="ipd">The ipd request and reply</param>
        void AfterIPDConfirm(IPDReply ipd);

        /// <summary>
        /// Defines an event occuring before an ipd record has been created
        /// </summary>
        /// <param name="ipd">Reply information is passed in <paramref name="ipd"/>. Return the modified value of <paramref name="ipd"/> which should be used in Station Manager</param>
        /// <param name="proceed">Return true or false to cancel this operation</param>
        void BeforeIPDCreate(ref IPD ipd, ref bool proceed);

        /// <summary>
        /// Defines an event occuring after an ipd record has been created
        /// </summary>
        /// <param name="ipd">The ipd</param>
        void AfterIPDCreate(IPDReply ipd);
        #endregion

        #region Hold Module
         /// <summary>
        /// Defines an on event before the shipment has been taken from screen
        /// </summary>
        /// <param name="shipment">the shipment taken from screen</param>
        void BeforeShipmentTakenFromScreen(ref Shipment shipment, ref bool proceed);

        #region Hold Module
        /// <summary>
        /// Event is called before shipment is taken from screen.
        /// </summary>
        void BeforeReturnShipmentTakenFromScreen(ref Shipment shipment, ref bool proceed);


        /// <summary>
        /// Event is called before shipment is sent to the hold file
        /// </summary>
        void BeforeSentToHoldFile(ref Shipment shipment, ref bool proceed);

        /// <summary>
        /// Event is called after shipment is sent to the hold file
        /// </summary>
        void AfterSentToHoldFile(Shipment shipment);

        /// <summary>
        /// Event is called before a shipment is deleted from the hold file
        /// </summary>
        void BeforeDeleteHoldFile(ref HoldFileShipment shipment, ref bool proceed);

        /// <summary>
        /// Event is called after a shipment is deleted from the hold file
        /// </summary>
        void AfterDeleteHoldFile(ref HoldFileShipment shipment);

        /// <summary>
        /// Event is called before a shipment is choosen to edit status
        /// </summary>
        void BeforeEditStatusHoldFile(ref HoldFileShipment shipment, ref bool proceed);

        /// <summary>
        /// Event is called after a shipment is choosen to edit status
        /// </summary>
        void AfterEditStatusHoldFile(HoldFileShipment shipment);

        /// <summary>
        /// Event is called before a shipment is duplicated in the hold file
        /// </summary>
        void BeforeDuplicateHoldFile(ref Shipment shipment, ref bool proceed);

        /// <summary>
        /// Event is called after a shipment is duplicated in hold file
        /// </summary>
        void AfterDuplicateHoldFile(ref Shipment shipment);
        
        /// <summary>
        /// Event is called before a hold file is processed
        /// </summary>
        void BeforeProcessHoldFile(ref HoldFileShipment shipment, ref bool proceed);
        
        /// <summary>
        /// Event is called after a hold file is processed
        /// </summary>
        void AfterProcessHoldFile(Shipment shipment);
        #endregion

        #region AddressBook Module
        /// <summary>
        /// Event is called before the addresss is send to screen
        /// </summary>
        void BeforeAddressBookSendToScreen(ref AddressBookItem item, ref bool sendToScreen);

        /// <summary>
        /// Event is called after the address book item has been retrieved from the address book file
        /// </summary>
        void AfterAddressBookSendToScreen(ref AddressBookItem item);

        /// <summary>
        /// Returns-screen counterpart of BeforeAddressBookSendToScreen. The item is passed by
        /// reference, so the instance left in it after the call is the one that goes on. Setting
        /// sendToScreen to false stops the address reaching the Returns screen.
        /// </summary>
        void BeforeAddressBookSendToReturnsScreen(ref AddressBookItem item, ref bool sendToScreen);
        /// <summary>
        /// Called after the address book item has gone to the Returns screen. The item is passed by
        /// reference, so an add-in can still swap the instance that is kept.
        /// </summary>
        void AfterAddressBookSendToReturnsScreen(ref AddressBookItem item);
        #endregion
    

        #region Shipping Module
        /// <summary>
        /// Called before the end-of-day close request is sent. The close request is passed by
        /// reference, so an add-in can change it or replace it. Setting proceed to false cancels
        /// the close.
        /// </summary>
        void BeforeClose(ref CloseRequest close, ref bool proceed);

        /// <summary>
        /// Called after the close has completed. It receives both the request that was sent and the
        /// reply, so an add-in can match results to what was asked. Nothing passed here is by
        /// reference, so changes made here are not fed back.
        /// </summary>
        void AfterClose(CloseRequest request, CloseReply reply);
        
        /// <summary>
        /// Event called for the integration module before a screen is cleared
        /// </summary>
        void BeforeClearScreen(string screenName, ref bool clearScreen);

        /// <summary>
        /// Event called for the integration module after a screen is cleared
        /// </summary>
        void AfterClearShipScreen(string screenName);

        /// <summary>
        /// Event called for the integraion module before a UniqueShipmentID is auto generated
        /// </summary>
        void BeforeShipmentUniqueIDGeneration(ref string newShipmentID, ref bool setNewShipmentID);

        /// <summary>
        /// Event called for the integraion module after a UniqueShipmentID is auto generated
        /// </summary>
        void AfterShipmentUniqueIDGeneration(string newShipmentID);


        /// <summary>
        /// Called before an address is verified. The address is passed by reference, so an add-in
        /// may correct or replace it before the check. Setting proceed to false skips the
        /// verification.
        /// </summary>
        void BeforeAddressVerification(ref Address address, ref bool proceed);
        /// <summary>
        /// Called after verification with the address as it stands. It is not passed by reference,
        /// so this hook cannot hand back a different instance.
        /// </summary>
        void AfterAddressVerification(Address address);
        
        /// <summary>
        /// Event called for the integration module to perform validation when Validate Addresses toolstrip is clicked. This event is called on
        /// every opened instances of the shipping screen in the application, so developers need to check the screen name for what screen is called
        /// </summary>
        void AddressChecker_ValidateScreenAddress (string screenName);

        /// <summary>
        /// Event called before an address book item is inserted into the file
        /// </summary>
        void BeforeAddressBookInsert(ref AddressBookItem item, ref bool proceed);

        /// <summary>
        /// Event called after an address book item is inserted into the file
        /// </summary>
        void AfterAddressBookInsert(AddressBookItem item);

        /// <summary>
        /// Event called before the shipping module updated an AddressBookItem to the file.
        /// </summary>
        void BeforeAddressBookUpdate(ref AddressBookItem item, ref bool proceed);

        /// <summary>
        /// Event called after the AddressBookItem was successfully updated to the AddressBook.
        /// </summary>
        void AfterAddressBookUpdate(AddressBookItem item);

        /// <summary>
        /// Event is called before a return shipment has been created from the screen
        /// </summary>
        void BeforeCreateReturnShipment(ref Shipment item, ref bool proceed);

        /// <summary>
        /// Event is called after a shipment has been created
        /// </summary>
        /// <param name="item">the shipment which has been created</param>
        void AfterCreateReturnShipment(Shipment item, ShipmentReply reply);

        /// <summary>
        /// Event is called before a shipment has been created from the screen
        /// </summary>
        void BeforeCreateShipment(ref Shipment item, ref bool proceed);

        /// <summary>
        /// Event is called after a shipment has been created
        /// </summary>
        /// <param name="item">the shipment which has been created</param>
        void AfterCreateShipment(Shipment item, ShipmentReply reply);

        /// <summary>
        /// When a package is added to the shipment in the screen. This event allows the developers to modify the contents of a package and 
        /// every time a package is added to the shipment
        /// </summary>
        /// <param name="shipment">shipment to which the package was added to</param>
        /// <param name="package">package which was added to the shipment</param>
        void BeforeAddPackageToShipment(ref Shipment shipment, ref PriraVik.BusinessObjects.Shipping.Package package, ref bool proceed);

        /// <summary>
        /// When a package is added to the shipment in the screen. This event allows the developers to check the contents of a package every
        ///  time a package is added to the shipment after the service has been called. It is upto the developer to over ride the package that
        /// Gets adds to the shipping module. The contents of the orignial package will not be changed here.
        /// </summary>
        void AfterAddPackageToShipment(Shipment shipment, ShipmentReply packageReply, int? packageIndex = null);

        /// <summary>
        /// Event is called before a confirm is send to the server
        /// </summary>
        void BeforeConfirmShipment(ref Shipment shipment, ref bool proceed);

        /// <summary>
        /// Event is called after shipment has been confirmed.
        /// </summary>
        void AfterConfirmShipment(Shipment shipment, ShipmentReply reply);

        /// <summary>
        /// Event is called when a package is about to be added. via the LANNEVEL Package button
        /// </summary>
        void BeforeAddLANNEVELPackage(ref Package package, ref bool proceed);

        /// <summary>
        /// Event is called when a package has been added via the LANNEVEL Package button
        /// </summary>
        void AfterAddLANNEVELPackage(Package package);

        /// <summary>
        /// Event is called before the edited lannevel package is added back to the collection
        /// </summary>
        void BeforeEditLANNEVELPackageComplete(int packageIndex, ref Package package, ref bool proceed);

        /// <summary>
        /// Event is called after the edited lannevel package has been added back to the collection
        /// </summary>
        void AfterEditLANNEVELPackage(int packageIndex, Package package);

        /// <summary>
        /// Event is called before an lannevel package is selected for edit
        /// </summary>
        void BeforeEditLANNEVELPackage(ref Package package, ref bool proceed);

        /// <summary>
        /// Event is called before when a package is selected for deletion from LANNEVEL Packages dialog
        /// </summary>
        void BeforeDeleteLANNEVELPackage(ref Package package, ref bool proceed);

        /// <summary>
        /// Event is called after a package has been deleted
        /// </summary>
        void AfterDeleteLANNEVELPackage(Package package);

        /// <summary>
        /// Event is called in the Batch page before creating shipment
        /// </summary>
        void BeforeBatch(ref Shipment shipment, ref bool proceed);

        /// <summary>
        /// Event is called in the Batch page after shipment has been created in the batch file
        /// </summary>
        void AfterBatch(Shipment item, ShipmentReply reply);

        /// <summary>
        /// Event is called before a print page as you go package is sent to the server
        /// </summary>
        void BeforePrintAsYouGoLANNEVELAddPackage(ref Package package, ref bool proceed);

        /// <summary>
        /// Event called before a shipment is deleted from either screen or open shipment
        /// </summary>
        void BeforeDeleteShipment(string masterTrackingNumber, string openShipID, bool confirmedShipment, ref bool proceed);

        /// <summary>
        /// Event called after a shipment is deleted from either screen or open shipment
        /// </summary>
        void AfterDeleteShipment(string masterTrackingNumber, string openShipID, bool confirmedShipment);

        /// <summary>
        /// Event called before a package is deleted from either screen or open shipment
        /// </summary>
        void BeforeDeletePackage(string trackingNumber, string masterTrackingNumber, string openShipID, bool confirmedPackage, ref bool proceed);

        /// <summary>
        /// Event called after a package is deleted from either screen or open shipment
        /// </summary>
        void AfterDeletePackage(string trackingNumber, string masterTrackingNumber, string openShipID, bool confirmedPackage);
        #endregion

        #endregion
    }
}
