/*
 * Adds the shipping screen's integration-wizard event definitions to an event collection.
 * Construction does all the work: the constructor stores its four dependencies and then calls
 * Register, which resolves IIntegrationWizardEventCollection from the Unity container and adds one
 * EventItem per hook. Each item pairs a readable description with an EventGUID key string, and
 * every item here sets Publishable to false. Because registration runs inside the constructor,
 * creating a second instance adds the same items again to whatever collection the container
 * returns.
 */
using System.Linq;

using Microsoft.Practices.Prism.Events;
using Unity;

using PriraVik.Client.Infrastructure.Adapters.Logging;
using PriraVik.Client.Infrastructure.Services;
using PriraVik.Client.Infrastructure.IntegrationWizard;
using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Integration.Wizard.ShippingInteraction
{   
    /// <summary>
    /// No separate call is needed after construction, since the constructor has already filled the
    /// collection.
    /// </summary>
    public class RegisterEvents : IRegisterEvents
    {
        IEventAggregator _EventAggregator;
        /// <summary>
        /// Register resolves the event collection from this container, so it must be assigned
        /// before Register runs, which the constructor's order ensures.
        /// </summary>
        IUnityContainer _Container;
        ILogger _Logger;        
        IUserSecurityPermissions _SecurityRegistry;

        /// <summary>
        /// All four arguments are stored as given with no null checks; a null container makes the
        /// Resolve call in Register fail during construction.
        /// </summary>
        public RegisterEvents(IEventAggregator eventAggregator, IUnityContainer container, ILogger logger, IUserSecurityPermissions securityRegistry)
        {
            _EventAggregator = eventAggregator;
            _Container = container;
            _Logger = logger;
            _SecurityRegistry = securityRegistry;
            // Register comes last so every field is set before it runs; any exception it throws
            // propagates out of the constructor and no instance is produced.
            Register();
        }

        /// <summary>
        /// Adds items one at a time in source order to the resolved collection instance, so the
        /// items land wherever the container's registration for IIntegrationWizardEventCollection
        /// points.
        /// </summary>
        private void Register()
        {
            // The collection is resolved on each call rather than kept in a field; if Resolve
            // throws, no item from this method is added.
            var events = _Container.Resolve<IIntegrationWizardEventCollection>();

            // Hooks raised before shipping actions. EventGUID is an opaque key stored exactly as
            // typed, including case and underscores, so editing one changes the key that anything
            // looking these events up must use; Description is only the human-readable label.
            events.Add(new EventItem() { Description = "Shipping: before add LANNEVEL package", EventGUID = "Shipping_BEFORE_ADD_MPSPACKAGE_20150313", Publishable = false });
            events.Add(new EventItem() { Description = "Shipping: before add package to shipment", EventGUID = "Shipping_BEFORE_ADD_PACKAGETO_SHIPMENT_20150313", Publishable = false });
            events.Add(new EventItem() { Description = "Shipping: before address book send to return screen", EventGUID = "Shipping_BEFORE_ADDRESS_BOOK_SEND_TO_RETURN_SCREEN_20150313", Publishable = false });
            events.Add(new EventItem() { Description = "Shipping: before address book send to screen", EventGUID = "Shipping_BEFORE_ADDRESS_BOOK_SEND_TO_SCREEN_20150313", Publishable = false });
            events.Add(new EventItem() { Description = "Shipping: before address book update", EventGUID = "Shipping_BEFORE_ADDRESSBOOK_UPDATE_20150313", Publishable = false });
            events.Add(new EventItem() { Description = "Shipping: before address book insert", EventGUID = "Shipping_BEFORE_ADDRESSBOOK_INSERT_20150313", Publishable = false });
            events.Add(new EventItem() { Description = "Shipping: before address verification", EventGUID = "Shipping_BEFORE_ADDRES_SVERIFICATION_20150313", Publishable = false });
            events.Add(new EventItem() { Description = "Shipping: before batch", EventGUID = "Shipping_BEFORE_BATCH_20150313", Publishable = false });
            events.Add(new EventItem() { Description = "Shipping: before delete LANNEVEL package", EventGUID = "Shipping_BEFORE_DELETE_MPSPACKAGE_20150313", Publishable = false });
            events.Add(new EventItem() { Description = "Shipping: before clear screen", EventGUID = "Shipping_ BEFORE_CLEAR_SCREEN_20150313", Publishable = false });
            events.Add(new EventItem() { Description = "Shipping: before close", EventGUID = "Shipping_BEFORE_CLOSE_20150313", Publishable = false });
            events.Add(new EventItem() { Description = "Shipping: before confirm shipment", EventGUID = "Shipping_BEFORE_CONFIRM_SHIPMENT_20150313", Publishable = false });
            events.Add(new EventItem() { Description = "Shipping: before delete package", EventGUID = "Shipping_BEFORE_DELETE_PACKAGE_20150313", Publishable = false });
            events.Add(new EventItem() { Description = "Shipping: before delete shipment", EventGUID = "Shipping_BEFORE_DELETE_SHIPMENT_20150313", Publishable = false });
            events.Add(new EventItem() { Description = "Shipping: before edit LANNEVEL", EventGUID = "Shipping_BEFORE_EDITMPS_PACKAGE_20150313", Publishable = false });
            events.Add(new EventItem() { Description = "Shipping: before confirm IPD shipment", EventGUID = "Shipping_BEFORE_IPD_CONFIRM_20150313", Publishable = false });
            events.Add(new EventItem() { Description = "Shipping: before create IPD shipment", EventGUID = "Shipping_BEFORE_IPD_CREATE_20150313", Publishable = false });
            events.Add(new EventItem() { Description = "Shipping: before delete IPD shipment", EventGUID = "Shipping_BEFORE_IPD_DELET_20150313", Publishable = false });
            // Keys are not derived from descriptions, so this key need not follow its neighbours'
            // pattern and must not be rebuilt from the description text.
            events.Add(new EventItem() { Description = "Shipping: before print as you go add package", EventGUID = "Ship_BEF_PRNT_AS_YOU_GOMPS_ADDPKG_20150313", Publishable = false });
            events.Add(new EventItem() { Description = "Shipping: before process return shipment", EventGUID = "Shipping_BEFORE_CREATE_RETURN_SHIPMENT_20150313", Publishable = false });
            events.Add(new EventItem() { Description = "Shipping: before Process Shipment", EventGUID = "Shipping_BEFORE_CREATE_SHIPMENT_20150313", Publishable = false });
            events.Add(new EventItem() { Description = "Shipping: before generate unique open ship id", EventGUID = "Shipping_BEFORE_SHIPMENT_UNIQUE_ID_GENERATION_20150313", Publishable = false });


            // Matching after-hooks. The lists do not pair entries by position: this group is
            // ordered differently, for example insert before update, and has no counterpart for
            // before edit LANNEVEL or print as you go. Look up a pair by its key, not its place.
            events.Add(new EventItem() { Description = "Shipping: after add LANNEVEL package", EventGUID = "Shipping_AFTER_ADD_MPSPACKAGE_20150313", Publishable = false });
            events.Add(new EventItem() { Description = "Shipping: after add package to shipment", EventGUID = "Shipping_AFTER_ADD_PACKAGETO_SHIPMENT_20150313", Publishable = false });
            // These shortened keys keep their own spelling; the description, not the key, gives
            // the readable name.
            events.Add(new EventItem() { Description = "Shipping: after address book send to return screen", EventGUID = "Shipping_AFT_ADDS_BK_SEND_TO_RET_SCN_20150313", Publishable = false });
            events.Add(new EventItem() { Description = "Shipping: after address book send to screen", EventGUID = "Shipping_AFT_ADDS_BK_SEND_TO_SCREEN_20150313", Publishable = false });
            events.Add(new EventItem() { Description = "Shipping: after address verification", EventGUID = "Shipping_AFTER_ADDRESS_VERIFICATION_20150313", Publishable = false });
            events.Add(new EventItem() { Description = "Shipping: after address book insert", EventGUID = "Shipping_AFTER_ADDRESSBOOK_INSERT_20150313", Publishable = false });
            events.Add(new EventItem() { Description = "Shipping: after address book update", EventGUID = "Shipping_AFTER_ADDRESSBOOK_UPDATE_20150313", Publishable = false });
            events.Add(new EventItem() { Description = "Shipping: after batch item process", EventGUID = "Shipping_AFTER_BATCH_20150313", Publishable = false });
            events.Add(new EventItem() { Description = "Shipping: after clear ship screen", EventGUID = "Shipping_AFTER_CLEAR_SHIP_SCREEN_20150313", Publishable = false });
            events.Add(new EventItem() { Description = "Shipping: after close", EventGUID = "Shipping_AFTER_CLOSE_20150313", Publishable = false });
            events.Add(new EventItem() { Description = "Shipping: after confirm shipment", EventGUID = "ShippingAFTER_CONFIRM_SHIPMENT_20150313", Publishable = false }); 
            events.Add(new EventItem() { Description = "Shipping: after return shipment create", EventGUID = "Shipping_AFTER_CREATE_RETURN_SHIPMENT_20150313", Publishable = false });
            events.Add(new EventItem() { Description = "Shipping: after shipment create", EventGUID = "Shipping_AFTER_CREATE_SHIPMENT_20150313", Publishable = false });
            events.Add(new EventItem() { Description = "Shipping: after delete LANNEVEL package", EventGUID = "Shipping_AFTER_DELETE_MPSPACKAGE_20150313", Publishable = false });
            events.Add(new EventItem() { Description = "Shipping: after delete package", EventGUID = "Shipping_AFTER_DELETE_PACKAGE_20150313", Publishable = false });
            events.Add(new EventItem() { Description = "Shipping: after delete shipment", EventGUID = "Shipping_AFTER_DELETE_SHIPMENT_20150313", Publishable = false });


            // These two keys carry neither prefix nor suffix and differ only by the trailing
            // _returns, which separates the returns screen from the main screen.
            events.Add(new EventItem() { Description = "Shipping: before shipment taken from screen", EventGUID = "before_shipment_taken_from_screen", Publishable = false });
            events.Add(new EventItem() { Description = "Shipping: before shipment taken from returns screen", EventGUID = "before_shipment_taken_from_screen_returns", Publishable = false });


            // Hold-file hooks come in before/after pairs, but the order of Add calls within a pair
            // varies: after is added first for duplicate, delete and status edit.
            events.Add(new EventItem() { Description = "Shipping: before shipment sent to hold", EventGUID = "before_sent_to_hold_20150319", Publishable = false });
            events.Add(new EventItem() { Description = "Shipping: after shipment sent to hold", EventGUID = "after_sent_to_hold_20150319", Publishable = false });

            events.Add(new EventItem() { Description = "Shipping: before process from hold", EventGUID = "before_process_from_hold_20150319", Publishable = false });
            events.Add(new EventItem() { Description = "Shipping: after process from hold", EventGUID = "after_process_from_hold_20150319", Publishable = false });

            events.Add(new EventItem() { Description = "Shipping: after duplicate from hold", EventGUID = "after_duplicate_from_hold_event", Publishable = false });
            events.Add(new EventItem() { Description = "Shipping: before duplicate from hold", EventGUID = "before_duplicate_from_hold_event", Publishable = false });

            events.Add(new EventItem() { Description = "Shipping: after delete from hold", EventGUID = "after_delete_from_hold_event", Publishable = false });
            events.Add(new EventItem() { Description = "Shipping: before delete from hold", EventGUID = "before_delete_from_hold_event", Publishable = false });


            events.Add(new EventItem() { Description = "Shipping: after edit hold file status", EventGUID = "after_hold_file_edit_status_comment", Publishable = false });
            events.Add(new EventItem() { Description = "Shipping: before edit hold file status", EventGUID = "before_hold_file_edit_status_comment", Publishable = false });


            // After-hooks for IPD actions, kept apart from the main after group; their keys are
            // used verbatim.
            events.Add(new EventItem() { Description = "Shipping: after IPD confirm", EventGUID = "Shipping_AFTER_IPD_CONFIRM _20150313", Publishable = false });
            events.Add(new EventItem() { Description = "Shipping: after IPD create", EventGUID = "Shipping_AFTER_IPD_CREATE _20150313", Publishable = false });
            events.Add(new EventItem() { Description = "Shipping: after IPD delete", EventGUID = "Shipping_AFTER_IPD_DELETE_20150313", Publishable = false });
            
            // Closes the list with the after-hook for the unique ID generation before-hook added
            // earlier.
            events.Add(new EventItem() { Description = "Shipping: after shipment unique ID generate", EventGUID = "Shipping_AFTER_SHIPMENT_UNIQUE_ID_GENERATIO_20150313", Publishable = false });
        }
    }
}
