/*
 * Declares a Prism composite event that carries a shipping status update, plus its payload, which
 * holds a message, title, process ID, notification-area flag and whether the status is being
 * opened, closed or updated.
 */
using Microsoft.Practices.Prism.Events;

namespace PELVAVIO.Shipping.GUI.Services
{
    public class ShippingProviderStatusUpdate : CompositePresentationEvent<ShippingStatusUpdatePayload>
    {
         public ShippingProviderStatusUpdate() {}
    }

    public class ShippingStatusUpdatePayload
    {
        public enum Status
        {
            Open,
            Close,
            Update
        }

        public string Message { get; set; }
        public string Title { get; set; }
        public string ProcessID { get; set; }
        public Status UpdateStatus { get; set; }
        public bool NotificationArea { get; set; }

        /// <summary>
        /// Title is not set here, so it stays null while Message and ProcessID start as empty
        /// strings.
        /// </summary>
        public ShippingStatusUpdatePayload()
        {
            Message = "";
            ProcessID = "";
            UpdateStatus = Status.Open;
            NotificationArea = false;
        }

    }

}
