using Microsoft.Practices.Prism.Events;

namespace PELVAVIO.Shipping.GUI.Services
{
    /// <summary>
    /// This is an event class whose payload is the ShippingStatusUpdatePayload.
    /// This class is used to display some status when a module communicates with the web service
    /// </summary>
    public class ShippingProviderStatusUpdate : CompositePresentationEvent<ShippingStatusUpdatePayload>
    {
    }

    /// <summary>
    /// What is shown on a message after some specific communication occurs
    /// </summary>
    public class ShippingStatusUpdatePayload
    {
        /// <summary>
        /// The status type of the message
        /// </summary>
        public enum Status
        {
            /// <summary>
            /// Open is the default (see constructor), so a publisher closing or updating a message
            /// must set UpdateStatus itself.
            /// </summary>
            Open, Close, Update 
        }

        /// <summary>
        /// Message to display
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// Title of the message
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// ID of the shipment that this message is tied to
        /// </summary>
        public string ProcessID { get; set; }

        /// <summary>
        /// Status of this message update
        /// </summary>
        public Status UpdateStatus { get; set; }

        /// <summary>
        /// switch for displaying information in the modle controling notifatcations
        /// </summary>
        public bool NotificationArea { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public ShippingStatusUpdatePayload()
        {
            Message = "";
            // Title is not set here and stays null, unlike Message and ProcessID, which start
            // empty.
            ProcessID = "";
            UpdateStatus = Status.Open;
            // Off by default, so a message is kept out of the notification area unless the
            // publisher switches it on.
            NotificationArea = false;
        }
    }
}
