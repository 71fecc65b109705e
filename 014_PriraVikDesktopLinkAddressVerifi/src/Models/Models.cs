using PriraVik.Client.Infrastructure;

namespace PriraVik.Desktop.Link.AddressVerification.Models
{
    /// <summary>
    /// These values are event identifiers, not display text. Renaming a constant is harmless, but
    /// changing a value changes the identifier that is matched.
    /// </summary>
    public static class EventIDs
    {
        public const string TIMER_EVENT = "TimerIntervalExpired_20160301";
        public const string HOT_KEY_PRESSED = "HotKeyPressed_20160301";
        // Variables used to connect the integration framework events
        public const string AFTER_INTEGRATION_LOAD = "AFTER_INTEGRATION_LOADED_DATA_20150313";
        public const string AFTER_USER_AUTHENTICED = "AFTER_USER_AUTHENTICATION_20150421";
        /// <summary>
        /// Companion identifier for the values that go with the authentication event.
        /// </summary>
        public const string AFTER_USER_AUTHENTICED_Values = "Authenticated_User_20150421";

        //We can have more than one AfterIntegrationloaded ata event hook and distinguish between the calls by the eventDataObject's EventID
        public const string AFTER_INTEGRATION_Event_ID = "EVENT-483F-84FA-17EE74E9CFB5";

        /// <summary>
        /// Pairs with AFTER_INTEGRATION_Event_ID and shares its suffix.
        /// </summary>
        public const string AFTER_INTEGRATION_EVENT_OBJECT_PUBLISHED = "OBJECT_PUBLISHED-483F-84FA-17EE74E9CFB5";

        //These next events are passed back by the IntergrationFramework if an IntegrationEvent URL is not found
        public const string AFTER_OBJECT_PUBLISHED_EVENT_ID = "6E76CFFB-A6E9-4618-A040-62BE70E285DE";    
        public const string AFTER_OBJECT_PUBLISHED_EVENT_OBJECT_TYPE = "OBJECT_TYPE-4618-A040-62BE70E285DE";

        /// <summary>
        /// The before-publish counterpart of the after-publish identifiers above.
        /// </summary>
        public const string BEFORE_OBJECT_PUBLISHED_EVENT_ID = "BFRE_OBJ_PUB_20160805_NZ";

        //In some cases we want to proceed with a print/save when an integration lookup fails.  
        //For instance in Ship Scan we always want to print and if an integration lookup fails, don't fail just add an error
        //in the customer requirements field.
        public const string AFTER_INTG_LOOKUP_FAILURE_EVENT_ID = "AfterIntgLkpFail_20150612_0123";

        //We need an ID to ensure that a message box closed event corresponds to the one we published.
        public const string AFTER_INTG_LOOKUP_FAILURE_MESSAGE_BOX_CLOSED_EVENT_ID = "AfterIntgLkpFailMsg_20150612_0123";

    }

    public static class SettingsName
    {
        /// <summary>
        /// The name under which this module's settings are stored.
        /// </summary>
        public const string Name = "PriraVik.Desktop.Link.AddressVerification Settings";
    }

}
