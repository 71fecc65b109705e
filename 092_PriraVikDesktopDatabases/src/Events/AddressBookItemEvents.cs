using System.Collections.Generic;
using System.Linq;
using PriraVik.BusinessObjects;
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Desktop.Databases.Events
{
    /// <summary>
    /// Occurs when a group edit is completed.
    /// </summary>
    public class EditGroupCompletedEvent : CompositePresentationEvent<EditGroupCompletedPayload>
    {

    }

    /// <summary>
    /// Stores items when a group is completed.
    /// </summary>
    public class EditGroupCompletedPayload
    {
        /// <summary>
        /// Address Book Items in a group. 
        /// </summary>
        public List<AddressBookItem> Items { get; set; }
        
        /// <summary>
        /// The guid from the object generating the event.
        /// </summary>
        public string EventID { get; set; }

        /// <summary>
        /// The form generating the event has been cancelled by the user.
        /// </summary>
        public bool Cancel { get; set; }

        /// <summary>
        /// A validation error occured.
        /// </summary>
        public string Error { get; set; }

        /// <summary>
        /// Empty defaults, so subscribers can read Items, EventID and Error without null checks.
        /// </summary>
        public EditGroupCompletedPayload()
        {
            Items = new List<AddressBookItem>();
            EventID = "";
            Cancel = false;
            Error = "";
        }

    }
}
