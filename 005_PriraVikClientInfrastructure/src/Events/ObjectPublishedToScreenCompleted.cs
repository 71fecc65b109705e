/*
 * Declares an event reporting an object published to a screen, with a payload carrying the
 * object's Type. ObjectName is derived from that Type on each read, so no separate name needs
 * setting.
 */
using System;
using Microsoft.Practices.Prism.Events;

namespace PriraVik.Client.Infrastructure.Events
{
    public class ObjectPublishedToScreenCompleted : CompositePresentationEvent<ObjectPublishedCompletePayload>
    {
        public ObjectPublishedToScreenCompleted() {}
    }

    public class ObjectPublishedCompletePayload
    {
        #region ObjectType
        /// <summary>
        /// Property ObjectType
        /// </summary>
        public Type ObjectType { get; set; }
        #endregion

        public string ObjectName { get {
            // Returns "" while ObjectType is null, otherwise the type's full name, for example
            // typeof(string) gives "System.String".
            if (ObjectType == null)
                return "";
            else
				return ObjectType.FullName;
            }
        }
    }
}
