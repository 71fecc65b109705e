/*
 * Request and result objects for tracking notifications. The request carries a ShipAlert; the
 * result carries an error flag, messages and a tracking number. Each object gets its own new GUID.
 */
using System;
using Microsoft.Practices.Prism.Events;
using PriraVik.BusinessObjects;

namespace PriraVik.Client.Infrastructure.Events
{
    public class TrackingNotificationEventArgs
    {
        public string GUID { get; set; }
        public ShipAlert Alert { get; set; }
        public TrackingNotificationEventArgs()
        {
            // The alert starts as a new ShipAlert, so it is never null right after construction.
            Alert = new ShipAlert();
            GUID = System.Guid.NewGuid().ToString();
        }
    }

    public class TrackingNotificationCompleteArgs
    {
        public string GUID { get; set; }
        public bool Error { get; set; }
        public string Messages { get; set; }
        public string TrackingNumber { get; set; }
        public TrackingNotificationCompleteArgs()
        {
            GUID = System.Guid.NewGuid().ToString();
            Error = false;
            Messages = "";
            TrackingNumber = "";
        }
    }    
}
