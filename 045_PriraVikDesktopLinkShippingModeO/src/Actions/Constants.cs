using System.ComponentModel;

namespace PriraVik.Desktop.Link.ShippingModeOptimization.Actions
{
    /// <summary>
    /// Constants related to each Desktop action method should be declared in 
    /// separate 'Constants' class
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// Used as the shared placeholder meaning no field or choice is selected, so comparisons
        /// against it must match this exact text.
        /// </summary>
        public const string None = "None";
        /// <summary>
        /// Lookup field names are matched as literal text, so any change here must also be made
        /// wherever the field names are stored or displayed.
        /// </summary>
        public const string IntegrationKeyField = "Integration Key";
        public const string PONumberField = "PO Number";
        public const string InvoiceNumberField = "Invoice Number";
        public const string CustomerReferenceField = "Customer Reference";
        #region Event_Id And Constants

        /// <summary>
        /// Event identifiers must stay identical in every module that publishes or subscribes,
        /// because a subscriber listening on a renamed value never receives the event.
        /// </summary>
        public const string TIMER_EVENT = "TimerIntervalExpired_20160301";


        /// <summary>
        /// Event to check if ctrl+s is pressed
        /// </summary>
        public const string HOT_KEY_PRESSED = "HotKeyPressed_20160301";

        /// <summary>
        /// Event Id to Eun when integration data is loaded
        /// </summary>
        public const string AFTER_INTEGRATION_LOAD = "AFTER_INTEGRATION_LOADED_DATA_20150313";


        /// <summary>
        /// Event_Id event is fired when user is authenticated in PriraVik Systems
        /// </summary>
        public const string AFTER_USER_AUTHENTICED = "AFTER_USER_AUTHENTICATION_20150421";

        /// <summary>
        /// Key under which the authenticated user details travel with the authentication event,
        /// kept separate from the event identifier itself.
        /// </summary>
        public const string AFTER_USER_AUTHENTICED_Values = "Authenticated_User_20150421";

        /// <summary>
        /// Event_Id to Run after Integration Tabl Lookup is done
        /// </summary>
        public const string AFTER_INTEGRATION_Event_ID = "EVENT-483F-84FA-17EE74E9CFB5";

        /// <summary>
        /// Event_Type of AFTER_INTEGRATION_EVENT event
        /// </summary>
        public const string AFTER_INTEGRATION_EVENT_OBJECT_PUBLISHED = "OBJECT_PUBLISHED-483F-84FA-17EE74E9CFB5";

        /// <summary>
        /// Id for the event which will fire after the object is published
        /// </summary>
        public const string AFTER_OBJECT_PUBLISHED_EVENT_ID = "6E76CFFB-A6E9-4618-A040-62BE70E285DE";

        /// <summary>
        /// Event Type for after object is published event
        /// </summary>
        public const string AFTER_OBJECT_PUBLISHED_EVENT_OBJECT_TYPE = "OBJECT_TYPE-4618-A040-62BE70E285DE";

        /// <summary>
        /// Id of the event to be triggered before Object is published
        /// </summary>
        public const string BEFORE_OBJECT_PUBLISHED_EVENT_ID = "BFRE_OBJ_PUB_20160805_NZ";

        /// <summary>
        /// Published when the integration table lookup fails, so the failure path can be handled
        /// apart from the success event.
        /// </summary>
        public const string AFTER_INTG_LOOKUP_FAILURE_EVENT_ID = "AfterIntgLkpFail_20150612_0123";

        /// <summary>
        /// Raised after the lookup failure message is dismissed, letting work resume only once the
        /// user has closed it.
        /// </summary>
        public const string AFTER_INTG_LOOKUP_FAILURE_MESSAGE_BOX_CLOSED_EVENT_ID = "AfterIntgLkpFailMsg_20150612_0123";
        #endregion Event_Id
    }
    /// <summary>
    /// Explicit values are spaced apart, so stored settings keep their meaning if members are added
    /// between them.
    /// </summary>
    public enum OptimizationType
    {
        /// <summary>
        /// Description text is what the setup view shows, so it can change without altering stored
        /// values.
        /// </summary>
        [Description("None")]
        None = 5,

        /// <summary>
        /// Days the package must be delivered by.
        /// </summary>
        [Description("By Date")]
        ByDate = 10,

        /// <summary>
        /// Number of days after the package is printed to start processing it for delivery
        /// </summary>
        [Description("Number of Days")]
        NumberOfDays = 20
    }
    /// <summary>
    /// Stored numeric values must stay fixed, since saved settings refer to them.
    /// </summary>
    public enum RateEngineToUse
    {
        
        [Description("Current Sender")]
        Sender = 5,

        /// <summary>
        /// PriraVik Ship Manager Server Address.
        /// </summary>
        [Description("PriraVik Ship Manager Server")]
        FSMS = 10,

        /// <summary>
        /// Address Details from PriraVik Web Services.
        /// </summary>
        [Description("PriraVik Web Services (Online)")]
        WebServices = 20,
        /// <summary>
        /// Chooses the same rate source as the one used for shipping rather than naming a separate
        /// one.
        /// </summary>
        [Description("Same as shipping")]
        SameAsShip=40
    }
}
