/*
 * Declares one general-purpose Prism event. Its payload carries an untyped object along with
 * string keys and a dictionary, so modules can exchange data without a dedicated event type.
 */
using System.Collections.Generic;
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Client.Infrastructure.Events
{
    public class GenericEvent : CompositePresentationEvent<GenericEventPayload>
    {
    }

    public class GenericEventPayload
    {
        public string EventGUID { get; set; }
        public string EventDescription { get; set; }       
        public string EventSendingModule { get; set; }
        public string EventSendingModuleGUID { get; set; }
        /// <summary>
        /// EventData is typed as object, so subscribers must cast it to whatever type the publisher
        /// stored.
        /// </summary>
        public object EventData { get; set; }

        public string UniqueKeyTwo { get; set; }
        public string UniqueKeyThree { get; set; }
        public string UniqueKeyFour { get; set; }
        public Dictionary<string, object> AdditionalObjects { get; set; }

        /// <summary>
        /// The description and sending module default to "NotSet", the keys start empty, and
        /// AdditionalObjects starts as a new empty dictionary.
        /// </summary>
        public GenericEventPayload()
        {

            EventGUID = "";
            EventDescription = "NotSet";
          
            EventSendingModule = "NotSet";
            EventData = null;
            EventSendingModuleGUID = "";
            UniqueKeyThree = "";
            UniqueKeyTwo = "";
            UniqueKeyFour = "";
            AdditionalObjects = new Dictionary<string, object>();
        }
    }
}
