/*
 * Raises named events before and after an operation, taking either a string-to-object dictionary
 * or an object. Only the before-event methods return a bool.
 */
using System.Collections.Generic;

namespace PELVAVIO.Shipping.BusinessObjects.Integration
{
    public interface IIntegrationHelper
    {
        bool FireBeforeEvent(Dictionary<string, object> vals, string eventID);
        bool FireBeforeEvent(object o, string eventID);

        void FireAfterEvent(Dictionary<string, object> vals, string eventID);
        void FireAfterEvent(object o, string eventID);
    }
}
